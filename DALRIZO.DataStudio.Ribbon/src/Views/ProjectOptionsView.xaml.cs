/*
 * Code-behind for a project options control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DALRIZO.DataStudio.Ribbon.Views
{
    public partial class ProjectOptionsView : UserControl
    {
        public ProjectOptionsView()
        {
            this.InitializeComponent();
        } 
    }
}
