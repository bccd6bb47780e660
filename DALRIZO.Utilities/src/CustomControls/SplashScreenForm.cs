/*
 * Shows a borderless, screen-centred splash window with a background image, a status label and an
 * optional version label, all placed from SplashScreenArgs. OnLoad sets the shared wait handle, so
 * another thread knows the form can take status updates. UpdateStatus may be called from any
 * thread because it marshals onto the form's thread with Invoke. CloseSplash stores the form that
 * should get focus, and the closing handler activates that form.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace DALRIZO.Utilities.CustomControls {

    internal class SplashScreenForm : Form {

        #region Private Fields

        private System.ComponentModel.IContainer components;
        private Label lbStatus;
        private Label lbVersion;

        private Form m_FormToReceiveFocus;
        /// <summary>
        /// Comes from SplashScreenArgs and is set only in OnLoad.
        /// </summary>
        private readonly EventWaitHandle m_SplashReadyForUpdates;

        #endregion // Private Fields


        #region Dispose

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion // Dispose


        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbStatus.Font = new System.Drawing.Font("Verdana", 7F);
            this.lbStatus.Location = new System.Drawing.Point(30, 37);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(56, 12);
            this.lbStatus.TabIndex = 0;
            this.lbStatus.Text = "<Status>";
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.BackColor = System.Drawing.Color.Transparent;
            this.lbVersion.Font = new System.Drawing.Font("Verdana", 7F);
            this.lbVersion.Location = new System.Drawing.Point(151, 37);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(62, 12);
            this.lbVersion.TabIndex = 1;
            this.lbVersion.Text = "<Version>";
            // 
            // SplashScreenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 135);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.lbStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreenForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashScreenForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Windows Forms Designer generated code


        #region Construction

        public SplashScreenForm(SplashScreenArgs args) {
            InitializeComponent();
            Load += (a, b) => BackgroundImage = args.Background; //Putting it here avoids momentary appearance of control in design mode
            // The window takes the background image's size, so the picture fills it exactly.
            Size = args.Background.Size;
            m_SplashReadyForUpdates = args.SplashReadyForUpdates;

            lbStatus.Location = new Point(args.StatusXPos, args.StatusYPos);
            lbStatus.Text = args.StatusText;

            // A null or empty version text hides the label instead of showing its designer
            // placeholder.
            if (args.VersionText.IsNotNullOrEmpty()) {
                lbVersion.Location = new Point(args.VersionXPos, args.VersionYPos);
                lbVersion.Text = args.VersionText;
            } else {
                lbVersion.Visible = false;
            }
        }

        #endregion // Construction


        #region Public methods

        /// <summary>
        /// Updates the status text.
        /// </summary>
        public void UpdateStatus(string message) {
            // An ObjectDisposedException, as when the form is already closed, turns the update
            // into a silent no-op.
            try {
                if (InvokeRequired) {
                    // Re-enters this method on the form's thread, where the else branch sets the
                    // label.
                    Invoke(new Action<string>(UpdateStatus), message);
                } else {
                    // The label gains an ellipsis: "Loading" shows as "Loading...".
                    lbStatus.Text = message + "...";
                }
            } catch (ObjectDisposedException) {
            }
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        public void CloseSplash(Form formToReceiveFocus) {
            m_FormToReceiveFocus = formToReceiveFocus;
            Close(); //closing the form will cause it to gain focus temporarily
        }

        #endregion // Public methods

        private void ActivateMainForm() {
            // There is nothing to activate when CloseSplash got null or the form was closed
            // another way.
            if (m_FormToReceiveFocus == null) { return; }
            m_FormToReceiveFocus.Activate();
        }


        #region Event handlers

        /// <summary>
        /// Signals that the splash screen is loaded and ready to receive status updates.
        /// </summary>
        private void OnLoad(object sender, EventArgs e) {
            // A thread waiting on this handle sends status only after the form has loaded.
            m_SplashReadyForUpdates.Set();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            try {
                // Runs ActivateMainForm on the form's thread; a disposed form is ignored.
                Invoke(new Action(ActivateMainForm));
            } catch (ObjectDisposedException) {
            }
        }

        #endregion // Event handlers

    }

}
