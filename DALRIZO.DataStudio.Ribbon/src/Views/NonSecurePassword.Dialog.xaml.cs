/*
 * Code-behind for a password dialog that copies the typed password into its view model on OK,
 * closes with a true result, and lets the user drag the window.
 */
using System.Windows.Controls;
using System.Windows.Input;
using DALRIZO.DataStudio.Ribbon.ViewModels;

namespace DALRIZO.DataStudio.Ribbon.Views
{
    /// <summary>
    /// Interaction logic for NonSecurePasswordDialogView.xaml
    /// </summary>
    public partial class NonSecurePasswordDialogView
    {
        public NonSecurePasswordDialogView()
        {
            this.InitializeComponent();
        }

        // Note: Accessing the password like this is not secure
        private void OkButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // DataContext must be this view model type, or the cast yields null and the next line
            // throws.
            var viewModel = this.DataContext as NonSecurePasswordDialogViewModel;
            viewModel.Password = this.passwordBox.Password;
            // Setting DialogResult closes a window opened with ShowDialog.
            this.DialogResult = true;
        }

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {            
            // DragMove needs the left button held, which this handler's event guarantees.
            DragMove();
        }
    }
}
