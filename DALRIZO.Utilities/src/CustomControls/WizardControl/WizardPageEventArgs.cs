/*
 * Cancellable event data that carries a settable NewPage string alongside the Cancel flag
 * inherited from CancelEventArgs.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace DALRIZO.Utilities.CustomControls.WizardControl
{
	public class WizardPageEventArgs : CancelEventArgs
	{
		private string _newPage;

		public string NewPage
		{
			get { return _newPage; }
			set { _newPage = value; }
		}
	}
}
