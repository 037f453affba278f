using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasher_CALROREX.Client
{
	/// <summary>
	/// Takes the text to set.
	/// </summary>
	internal delegate void TextSetter(string text);

	/// <summary>
	/// Сообщение поверх формы кассы, закрываемое клавишей: возвращает результат и нажатую клавишу
	/// (сообщение окна и код), чтобы форма кассы могла её обработать дальше. Escape - Cancel,
	/// любая другая клавиша или кнопка - OK.
	/// </summary>
	public class MessageBoxCustom : Form
	{
		private Message pressedMessage;
		private Keys pressedKey = Keys.None;

		private MessageBoxCustom(string text)
		{
			Text = "Сообщение";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			Label label = new Label { Text = text, Left = 10, Top = 10, AutoSize = true, MaximumSize = new Size(400, 0) };
			Controls.Add(label);
			Button ok = new Button { Text = "OK", Width = 75, DialogResult = DialogResult.OK };
			Controls.Add(ok);
			ClientSize = new Size(Math.Max(label.PreferredWidth, 200) + 20, label.PreferredHeight + 60);
			ok.Location = new Point(ClientSize.Width - ok.Width - 10, ClientSize.Height - ok.Height - 10);
			AcceptButton = ok;
		}

		public static Tuple<DialogResult, Tuple<Message, Keys>> Show(string text, Form parent)
		{
			using (MessageBoxCustom form = new MessageBoxCustom(text))
			{
				DialogResult result = form.ShowDialog(parent);
				return Tuple.Create(result, Tuple.Create(form.pressedMessage, form.pressedKey));
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			pressedMessage = msg;
			pressedKey = keyData;
			DialogResult = keyData == Keys.Escape ? DialogResult.Cancel : DialogResult.OK;
			return true;
		}
	}
}
