using System.Drawing;
using System.Windows.Forms;

namespace DALRIZO.Utilities.CustomControls.WizardControl
{
    /// <summary>
    /// A page of the Wizard control; clients derive their pages from it.
    /// </summary>
    public class WizardPage : UserControl
    {
    }

    /// <summary>
    /// The banner at the top of a wizard page, showing its title and subtitle.
    /// </summary>
    public class WizardBanner : UserControl
    {
        private readonly Label m_TitleLabel = new Label { Dock = DockStyle.Top, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), AutoSize = false, Height = 24 };
        private readonly Label m_SubtitleLabel = new Label { Dock = DockStyle.Fill, AutoSize = false, Padding = new Padding(16, 0, 0, 0) };

        public WizardBanner()
        {
            Controls.Add(m_SubtitleLabel);
            Controls.Add(m_TitleLabel);
        }

        public string Title
        {
            get { return m_TitleLabel.Text; }
            set { m_TitleLabel.Text = value; }
        }

        public string Subtitle
        {
            get { return m_SubtitleLabel.Text; }
            set { m_SubtitleLabel.Text = value; }
        }
    }
}
