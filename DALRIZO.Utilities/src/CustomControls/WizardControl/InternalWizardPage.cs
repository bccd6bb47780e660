using System.Windows.Forms;

namespace DALRIZO.Utilities.CustomControls.WizardControl
{
    /// <summary>
    /// This class contains the layout of each page of the Wizard control - this is the internal version, for use by the control itself - clients should use WizardPage when setting up a wizard control.
    /// </summary>
    public class InternalWizardPage : WizardPage
    {
        /// <summary>
        /// The Banner where the title and subtitle of the page are kept.
        /// </summary>
        public WizardBanner Banner;

        //Required designer variable.
        private System.ComponentModel.IContainer components;

        public InternalWizardPage()
        {
            // The banner docks to the top at 64 pixels high, leaving 86 of the page's 150 pixels
            // below it for page content.
            InitializeComponent();
        }

        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check keeps a null container
            // from being disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Banner = new DALRIZO.Utilities.CustomControls.WizardControl.WizardBanner();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.SystemColors.Window;
            this.Banner.Dock = System.Windows.Forms.DockStyle.Top;
            this.Banner.Location = new System.Drawing.Point(0, 0);
            this.Banner.Name = "Banner";
            this.Banner.Size = new System.Drawing.Size(291, 64);
            this.Banner.Subtitle = "Subtitle";
            this.Banner.TabIndex = 0;
            this.Banner.Title = "Title";
            // 
            // InternalWizardPage
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.Banner);
            this.Name = "InternalWizardPage";
            this.Size = new System.Drawing.Size(291, 150);
            this.ResumeLayout(false);

        }
    }
}
