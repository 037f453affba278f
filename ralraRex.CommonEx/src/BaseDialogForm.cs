using System.Windows.Forms;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// The base of the suite's dialogs: a fixed-size window in the middle of its owner, without
	/// taskbar button, minimize and maximize; Escape closes it with Cancel.
	/// </summary>
	public class BaseDialogForm : Form
	{
		public BaseDialogForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			KeyPreview = true;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
