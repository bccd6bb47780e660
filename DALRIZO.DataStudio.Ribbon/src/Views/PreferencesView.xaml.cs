/*
 * Window for the preferences dialog. Each time its DataContext changes, it gives the
 * PreferencesViewModel a CloseDialog action that closes this window.
 */
using System.Windows;
using DALRIZO.DataStudio.Ribbon.ViewModels;

namespace DALRIZO.DataStudio.Ribbon.Views
{
  public partial class PreferencesView : Window
  {
    public PreferencesView()
    {
      InitializeComponent();
      DataContextChanged += PreferencesViewDataContextChanged;
    }

    /// <summary>
    /// Casts the DataContext, so it expects a PreferencesViewModel.
    /// </summary>
    private void PreferencesViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      ((PreferencesViewModel)DataContext).CloseDialog = () => Close();
    }
  }
}
