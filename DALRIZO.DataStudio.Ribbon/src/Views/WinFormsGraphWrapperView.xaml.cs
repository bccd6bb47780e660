/*
 * Hosts a chart view model's Windows Forms chart control inside this WPF view and hides the host
 * while the view model reports loading. Each data context change unhooks the old view model's
 * loading event, clears the host, and then hooks up and shows the new model's control.
 */
using System.Windows;
using System.Windows.Controls;
using DALRIZO.DataStudio.Infrastructure.Evnts;
using DALRIZO.DataStudio.Ribbon.ViewModels;

namespace DALRIZO.DataStudio.Ribbon.Views
{
    public partial class WinFormsGraphWrapperView
    {
        public WinFormsGraphWrapperView()
        {
            InitializeComponent();
            DataContextChanged += TimeplotViewDataContextChanged;
        }

        private void TimeplotViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldVm = e.OldValue as ChartViewModelBase;
            if (oldVm != null)
                oldVm.LoadingStateChanged -= LoadingStateChanged;

            // Cleared even when the new context is not a chart view model, so no stale chart stays
            // on screen.
            host.Child = null;
            var newVm = e.NewValue as ChartViewModelBase;
            if (newVm != null)
            {
                newVm.LoadingStateChanged += LoadingStateChanged;
                host.Child = newVm.ChartControl;
                // Refreshed after being placed in the host so the chart redraws in its new parent.
                newVm.ChartControl.Refresh();
            }
        }

        private void LoadingStateChanged(object sender, ShowLoadingAnimationEventArgs e)
        {
            // Collapses the host while the loading animation shows and makes it visible again once
            // loading ends.
            host.Visibility = GetVisibility(!e.ShowLoadingAnimation);
        }

        private static Visibility GetVisibility(bool visible)
        {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
