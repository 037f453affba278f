/*
 * Lets the user tick users and print badges for them, and opens or resets the badge template.
 * OnLoad refills the list from the security provider's user list each time the form loads, with
 * nothing checked. Print collects the Id_user_global of checked users and hands them to a fresh
 * BadgePrintHelper; template edit and reset each create their own helper too, so no helper state
 * is kept between clicks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Administration.Badge;
using ralraRex.MetaData.Client;

namespace ralraRex.Designer.Badge
{
	/// <summary>
	/// Выбор пользователей для печати бейджей; здесь же правка и возврат шаблона бейджа.
	/// </summary>
	public class UserSelectForm : Form
	{
		private readonly CheckedListBox listUsers = new CheckedListBox();
		private readonly Button buttonPrint = new Button();
		private readonly Button buttonTemplate = new Button();
		private readonly Button buttonReset = new Button();
		private readonly Button buttonClose = new Button();

		public UserSelectForm()
		{
			Text = "Печать бейджей";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 460);
			MinimizeBox = false;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			// Right-to-left flow puts the first added button, Close, at the right edge; the others
			// follow leftwards in AddRange order.
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttonClose.Text = "Закрыть";
			buttonClose.DialogResult = DialogResult.Cancel;
			buttonPrint.Text = "Печать";
			buttonPrint.Click += buttonPrint_Click;
			buttonTemplate.Text = "Шаблон";
			buttonTemplate.Click += delegate { new BadgePrintHelper().Edit(); };
			buttonReset.Text = "Вернуть шаблон";
			buttonReset.AutoSize = true;
			buttonReset.Click += delegate { new BadgePrintHelper().ResetPattern(false); };
			buttons.Controls.AddRange(new Control[] { buttonClose, buttonPrint, buttonTemplate, buttonReset });

			listUsers.Dock = DockStyle.Fill;
			listUsers.CheckOnClick = true;
			Controls.Add(listUsers);
			Controls.Add(buttons);
			CancelButton = buttonClose;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			listUsers.Items.Clear();
			foreach (User user in SecurityContextEx.Context.SecurityProvider.UserList(false))
				listUsers.Items.Add(user, false);
		}

		private void buttonPrint_Click(object sender, EventArgs e)
		{
			List<Guid> ids = new List<Guid>();
			foreach (User user in listUsers.CheckedItems)
				ids.Add(user.Id_user_global);
			// With nothing checked, Print is not called and a message asks the user to tick users.
			if (ids.Count == 0)
			{
				MessageBox.Show("Отметьте пользователей", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			new BadgePrintHelper().Print(ids);
		}
	}
}
