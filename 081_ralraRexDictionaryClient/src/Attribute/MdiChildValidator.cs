/*
 * Blocks an attribute action while an MDI plugin window from another plugin is open. It returns
 * true for forms that are not MDI children.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Attribute
{
	internal static class MdiChildValidator
	{
		public static bool Validate(IGridController gridController, string pluginMnemocode)
		{
			// The cast throws if the plugin form is not a WinForms Form.
			Form pluginForm = (Form)gridController.PluginForm;

			if (pluginForm.IsMdiChild)
			{
				if (pluginForm.MdiParent != null)
				{
					foreach (Form form in pluginForm.MdiParent.MdiChildren)
					{
						// MDI children that are not plugin views are ignored.
						if (form is PluginFormView)
						{
							// The calling window passes when its mnemocode matches; the first
							// mismatch shows the notice and stops the loop.
							if (((PluginFormView) form).MetaPlugin.Mnemocode != pluginMnemocode)
							{
								MessageBox.Show("Для выполнения этой операции, необходимо закрыть все окна.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);

								return false;
							}
						}
					}
				}
			}

			// Also reached when the form is not an MDI child or has no parent.
			return true;
		}
	}
}
