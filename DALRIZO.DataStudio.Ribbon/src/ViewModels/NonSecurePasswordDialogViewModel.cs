namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    /// <summary>
    /// The password dialog's prompt, and the password its view copies in on OK.
    /// </summary>
    public class NonSecurePasswordDialogViewModel
    {
        public string Header { get; set; }

        public string Password { get; set; }
    }
}
