/*
 * Creates, edits or copies a role through the current security provider. InitForm must run before
 * the dialog is shown: it takes the provider, loads the source role for edit or copy, and either
 * edits that role or starts a new one with a new id. For a copy, the source id is kept so RoleSave
 * can receive it. OK checks that the name is non-empty and unique, ignoring case, then saves and
 * closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Administration
{
	/// <summary>
	/// Создание, изменение и копирование роли (копия получает права исходной роли).
	/// </summary>
	public class FormEditRole : Form
	{
		private readonly TextBox tbName = new TextBox();
		private readonly TextBox tbDescription = new TextBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnCancel = new Button();

		/// <summary>
		/// Set only in InitForm; btnOk_Click needs it, so showing the form without InitForm leaves
		/// it null.
		/// </summary>
		private ISecurityProvider securityProvider;
		private Role editRole;
		/// <summary>
		/// Set only when copying; it stays null for add and edit and is passed to RoleSave as is.
		/// </summary>
		private string idSourceRole;

		public FormEditRole()
		{
			Text = "Роль";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new Size(420, 170);

			Label lblName = new Label();
			lblName.Text = "Наименование";
			lblName.SetBounds(12, 15, 110, 20);
			tbName.SetBounds(130, 12, 278, 22);
			Label lblDescription = new Label();
			lblDescription.Text = "Описание";
			lblDescription.SetBounds(12, 45, 110, 20);
			tbDescription.Multiline = true;
			tbDescription.SetBounds(130, 42, 278, 80);
			Controls.Add(lblName);
			Controls.Add(tbName);
			Controls.Add(lblDescription);
			Controls.Add(tbDescription);

			btnOk.Text = "OK";
			btnOk.SetBounds(252, 135, 75, 25);
			btnOk.Click += btnOk_Click;
			btnCancel.Text = "Отмена";
			btnCancel.SetBounds(333, 135, 75, 25);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// Записанная роль (после OK).
		/// </summary>
		public Role EditRole
		{
			get { return editRole; }
		}

		public void InitForm(string idRole, EEditMode mode)
		{
			securityProvider = SecurityContextEx.Context.SecurityProvider;
			// Add ignores idRole; in edit or copy mode, an empty idRole gives no source and leads
			// to the exception below.
			Role source = (mode == EEditMode.Add || string.IsNullOrEmpty(idRole)) ? null : securityProvider.RoleLoad(idRole);
			// For example, Edit with the id of a role that no longer exists throws here instead of
			// opening an empty form.
			if (mode != EEditMode.Add && source == null)
				throw new InvalidOperationException(string.Format("Роль {0} не найдена", idRole));

			if (mode == EEditMode.Edit)
			{
				editRole = source;
				Text = "Роль: " + source.Name;
			}
			else
			{
				editRole = new Role();
				// The copy gets a new GUID string as its id, so saving it does not overwrite the
				// source role.
				editRole.Id_role = Guid.NewGuid().ToString();
				if (source != null)
				{
					idSourceRole = source.Id_role;
					// Only the description is copied; the name stays empty and must be entered.
					editRole.Description = source.Description;
				}
				Text = "Новая роль";
			}
			tbName.Text = editRole.Name;
			tbDescription.Text = editRole.Description;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string name = tbName.Text.Trim();
			if (name.Length == 0)
			{
				MessageBox.Show("Не задано наименование роли", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			foreach (Role role in securityProvider.RoleList())
			{
				// The role itself is skipped by id, so an edited role may keep its own name;
				// "Admin" conflicts with an existing "admin".
				if (role.Id_role != editRole.Id_role && string.Equals(role.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					MessageBox.Show(string.Format("Роль [{0}] уже есть", name), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			editRole.Name = name;
			editRole.Description = tbDescription.Text.Trim();
			// The save comes before DialogResult, so if RoleSave throws the dialog stays open.
			new SECURITY_DALC(securityProvider).RoleSave(editRole, idSourceRole);
			// OK has no DialogResult of its own, so validation failures above leave the dialog
			// open; only this line closes it.
			DialogResult = DialogResult.OK;
		}
	}
}
