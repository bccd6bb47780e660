/*
 * Defines a menu entry that only shows text: the constructor stores the given name as its label
 * and sets IsEnabled to false.
 */
using Autofac;
using Caliburn.Micro;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Commands;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Model;
using System.Windows.Threading;
using Autofac;
using DALRIZO.DataStudio.Infrastructure;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.ViewModels
{
    public class InfoMenuItemViewModel: MenuItemViewModel
    {
        public InfoMenuItemViewModel(string name)
        {
            Name = name;
            // The entry starts disabled, so it is shown but not active.
            IsEnabled = false;
        }
    }
}
