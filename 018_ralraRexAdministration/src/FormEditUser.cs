/*
 * Creates, edits or copies a user and the user's roles through the current security provider.
 * InitForm loads the source user and the roles where the assignment value is positive, then fills
 * the fields and the role list. A copy receives new ids and takes the source's details and checked
 * roles, but not its login. OK trims the login, runs Validate, writes the fields and checked role
 * ids to SECURITY_DALC.UserSave, and passes the password only when one was typed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Administration
{
	/// <summary>
	/// Создание, изменение и копирование пользователя с его ролями.
	/// </summary>
	public class FormEditUser : Form
	{
		private readonly TextBox tbName = new TextBox();
		private readonly TextBox tbFullName = new TextBox();
		private readonly TextBox tbPosition = new TextBox();
		private readonly TextBox tbPassword = new TextBox();
		private readonly TextBox tbConfirm = new TextBox();
		private readonly CheckBox cbAdmin = new CheckBox();
		private readonly CheckedListBox clbRoles = new CheckedListBox();
		private readonly Button btnOk = new Button();
		private readonly Button btnCancel = new Button();

		private ISecurityProvider securityProvider;
		/// <summary>
		/// Kept for Validate, which decides from it whether a password is required.
		/// </summary>
		private EEditMode editMode;
		private User editUser;
		/// <summary>
		/// Set only in Edit mode; Validate compares the typed login with it to detect a rename.
		/// </summary>
		private string loadedName;

		public FormEditUser()
		{
			Text = "Пользователь";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new Size(420, 430);

			// Each AddRow moves y down 30 pixels, so the five fields take y = 12, 42, 72, 102 and
			// 132, and the admin checkbox sits at 162.
			int y = 12;
			AddRow("Логин", tbName, ref y);
			AddRow("Полное имя", tbFullName, ref y);
			AddRow("Должность", tbPosition, ref y);
			tbPassword.UseSystemPasswordChar = true;
			AddRow("Пароль", tbPassword, ref y);
			tbConfirm.UseSystemPasswordChar = true;
			AddRow("Подтверждение", tbConfirm, ref y);
			cbAdmin.Text = "Администратор";
			cbAdmin.SetBounds(130, y, 270, 22);
			Controls.Add(cbAdmin);
			y += 30;
			Label lblRoles = new Label();
			lblRoles.Text = "Роли";
			lblRoles.SetBounds(12, y, 110, 20);
			Controls.Add(lblRoles);
			clbRoles.CheckOnClick = true;
			clbRoles.SetBounds(130, y, 278, 170);
			Controls.Add(clbRoles);

			btnOk.Text = "OK";
			btnOk.SetBounds(252, 396, 75, 25);
			btnOk.Click += btnOk_Click;
			btnCancel.Text = "Отмена";
			btnCancel.SetBounds(333, 396, 75, 25);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		private void AddRow(string caption, Control control, ref int y)
		{
			Label label = new Label();
			label.Text = caption;
			// The label is 3 pixels lower than its control so its text lines up with the text box.
			label.SetBounds(12, y + 3, 110, 20);
			control.SetBounds(130, y, 278, 22);
			Controls.Add(label);
			Controls.Add(control);
			y += 30;
		}

		/// <summary>
		/// Записанный пользователь (после OK).
		/// </summary>
		public User EditUser
		{
			get { return editUser; }
		}

		/// <summary>
		/// Открывает пользователя idUser (для нового - пустого; при копировании - нового по образцу idUser).
		/// </summary>
		public void InitForm(string idUser, EEditMode mode)
		{
			securityProvider = SecurityContextEx.Context.SecurityProvider;
			editMode = mode;

			// Role ids are matched ignoring case when the role list is checked.
			HashSet<string> userRoles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			User source = (mode == EEditMode.Add || string.IsNullOrEmpty(idUser)) ? null : securityProvider.UserLoad(idUser);
			if (mode != EEditMode.Add && source == null)
				throw new InvalidOperationException(string.Format("Пользователь {0} не найден", idUser));

			if (source != null)
			{
				foreach (User2Role u2r in securityProvider.User2RoleByUser(source.Id_user_global))
				{
					// Only assignments with a positive value count as granted roles.
					if (u2r.Value > 0)
						userRoles.Add(u2r.Id_role);
				}
			}

			if (mode == EEditMode.Edit)
			{
				editUser = source;
				loadedName = source.Name;
				Text = "Пользователь: " + source.Name;
			}
			else
			{
				editUser = new User();
				editUser.Id_user_global = Guid.NewGuid();
				// The string id is the text form of the global GUID.
				editUser.Id_user = editUser.Id_user_global.ToString();
				if (source != null)
				{
					// A copy takes the full name, position, admin flag and interface, but not the
					// login or password.
					editUser.Full_name = source.Full_name;
					editUser.Position = source.Position;
					editUser.Is_admin = source.Is_admin;
					editUser.Id_interface = source.Id_interface;
				}
				Text = "Новый пользователь";
			}

			// In Add mode the new user is empty; in copy mode userRoles already holds the source's
			// roles, so they start checked.
			tbName.Text = editUser.Name;
			tbFullName.Text = editUser.Full_name;
			tbPosition.Text = editUser.Position;
			cbAdmin.Checked = editUser.Is_admin;

			clbRoles.Items.Clear();
			foreach (Role role in securityProvider.RoleList())
				clbRoles.Items.Add(role, userRoles.Contains(role.Id_role));
		}

		/// <summary>
		/// Ошибка введённых данных или null, если их можно записать.
		/// </summary>
		public string Validate(string name, string password, string confirm)
		{
			// A login made only of spaces is rejected, because the name is trimmed before its
			// length is checked.
			if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
				return "Не задан логин пользователя";
			// The comparison is exact and ordinal; two empty values pass.
			if (password != confirm)
				return "Пароль и подтверждение не совпадают";
			// Хэш пароля считается от логина и пароля: новый логин требует нового пароля.
			bool nameChanged = editMode != EEditMode.Edit || !string.Equals(name, loadedName, StringComparison.Ordinal);
			// For example, editing a user loaded as "user1" and keeping that login with an empty
			// password passes; changing it to "User1" counts as a rename and needs a password.
			if (nameChanged && string.IsNullOrEmpty(password))
				return editMode == EEditMode.Edit ? "При смене логина задайте пароль" : "Не задан пароль";
			User other = securityProvider.UserLoadByName(name);
			// A match on the user's own global id is not a conflict, so an edited user may keep
			// the same login.
			if (other != null && other.Id_user_global != editUser.Id_user_global)
				return string.Format("Пользователь с логином [{0}] уже есть", name);
			return null;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string name = tbName.Text.Trim();
			string error = Validate(name, tbPassword.Text, tbConfirm.Text);
			if (error != null)
			{
				MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			editUser.Name = name;
			editUser.Full_name = tbFullName.Text.Trim();
			editUser.Position = tbPosition.Text.Trim();
			editUser.Is_admin = cbAdmin.Checked;

			// Checked roles are collected in list order and passed as the complete set of roles to
			// save.
			List<string> idRoles = new List<string>();
			foreach (Role role in clbRoles.CheckedItems)
				idRoles.Add(role.Id_role);

			// An empty password box passes null instead of an empty password.
			new SECURITY_DALC(securityProvider).UserSave(editUser, idRoles,
				string.IsNullOrEmpty(tbPassword.Text) ? null : tbPassword.Text);
			DialogResult = DialogResult.OK;
		}
	}
}
