/*
 * Edits the service settings object in a form built in code. The constructor stacks labelled
 * editors down a panel, Object2Control copies the settings into them, and Control2Object writes
 * them back with the text fields trimmed. The password box holds the stored hash, and
 * Control2Object hashes the box's text through the controller only when it differs from what was
 * loaded, so saving unchanged settings keeps the hash as it is. Validation and hashing both cast
 * _controller to TaltaliaStoreServiceSettingsController.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.TorviLor.Server;

namespace ralraRex.TorviLor.Client
{
	/// <summary>
	/// Форма настроек сервиса TaltaliaStore: адрес, клиент, учётные данные, поставщик и склады.
	/// Written for this part: the settings controller opens it; the original form is missing.
	/// </summary>
	public class TaltaliaStoreServiceSettingsForm : BaseForm, IBaseFormMethods
	{
		private readonly TextBox tbUrl = new TextBox();
		/// <summary>
		/// Maximum is raised to int.MaxValue so any non-negative int fits; the default Minimum of 0
		/// is why negative values are clamped on load.
		/// </summary>
		private readonly NumericUpDown nudClientId = new NumericUpDown { Maximum = int.MaxValue };
		private readonly TextBox tbClientName = new TextBox();
		private readonly TextBox tbLogin = new TextBox();
		private readonly TextBox tbPass = new TextBox { UseSystemPasswordChar = true };
		private readonly NumericUpDown nudExpireHours = new NumericUpDown { Maximum = int.MaxValue };
		private readonly UCMetaPluginSelect ucSupplier = new UCMetaPluginSelect { Mnemocode = "CONTRACTOR" };
		private readonly CheckBox chbOnlySupplierCodes = new CheckBox { Text = "Только коды поставщика", AutoSize = true };
		private readonly CheckBox chbDisableUploadPriceList = new CheckBox { Text = "Не выгружать прайс-лист", AutoSize = true };
		private readonly UCPluginMultiSelect ucStores = new UCPluginMultiSelect { Mnemocode = "STORE", MultiSelect = true, Caption = "Склады" };
		// The stored password hash, so an unchanged password is not hashed again.
		private string storedPass;

		public TaltaliaStoreServiceSettingsForm()
		{
			Panel pMain = new Panel { Dock = DockStyle.Fill };
			// top is the y of the next row, and AddRow adds 28 each time. The seventh row
			// therefore sits at 10 + 6×28 = 178, the check boxes at 10 + 7×28 = 206, and the store
			// list 26 lower at 232.
			int top = 10;
			AddRow(pMain, "Адрес сервиса", tbUrl, ref top);
			AddRow(pMain, "Код клиента", nudClientId, ref top);
			AddRow(pMain, "Наименование клиента", tbClientName, ref top);
			AddRow(pMain, "Логин", tbLogin, ref top);
			AddRow(pMain, "Пароль", tbPass, ref top);
			AddRow(pMain, "Срок действия, часов", nudExpireHours, ref top);
			AddRow(pMain, "Поставщик", ucSupplier, ref top);
			chbOnlySupplierCodes.Location = new System.Drawing.Point(160, top);
			chbDisableUploadPriceList.Location = new System.Drawing.Point(360, top);
			pMain.Controls.Add(chbOnlySupplierCodes);
			pMain.Controls.Add(chbDisableUploadPriceList);
			ucStores.SetBounds(10, top + 26, 600, 100);
			pMain.Controls.Add(ucStores);
			Controls.Add(pMain);
			pMain.BringToFront();
			DisableNextPrevButtons();
		}

		private static void AddRow(Panel panel, string caption, Control editor, ref int top)
		{
			panel.Controls.Add(new Label { Text = caption, Left = 10, Top = top + 3, Width = 145 });
			// The editor keeps its own height; only its position and width are set.
			editor.SetBounds(160, top, 450, editor.Height);
			panel.Controls.Add(editor);
			top += 28;
		}

		public string DocumentType
		{
			get { return "Настройки сервиса TaltaliaStore"; }
		}

		public void Object2Control(IBusinessObject editObject)
		{
			TaltaliaStoreServiceSettings settings = (TaltaliaStoreServiceSettings)editObject;
			tbUrl.Text = settings.Url;
			// Negative stored values are shown as 0, since a Value below the control's Minimum of
			// 0 throws.
			nudClientId.Value = settings.ClientId < 0 ? 0 : settings.ClientId;
			tbClientName.Text = settings.ClientName;
			tbLogin.Text = settings.Login;
			// Kept so Control2Object can tell a retyped password from the loaded hash.
			storedPass = settings.Pass;
			tbPass.Text = settings.Pass;
			nudExpireHours.Value = settings.ExpireHours < 0 ? 0 : settings.ExpireHours;
			ucSupplier.SetId(settings.SupplierId);
			chbOnlySupplierCodes.Checked = settings.OnlySupplierCodes;
			chbDisableUploadPriceList.Checked = settings.DisableUploadPriceList;
			ucStores.Clear();
			foreach (DataRowItem store in settings.Stores)
				ucStores.AddRowItem(store);
		}

		public void Control2Object(IBusinessObject editObject)
		{
			TaltaliaStoreServiceSettings settings = (TaltaliaStoreServiceSettings)editObject;
			settings.Url = tbUrl.Text.Trim();
			settings.ClientId = (int)nudClientId.Value;
			settings.ClientName = tbClientName.Text.Trim();
			settings.Login = tbLogin.Text.Trim();
			// A newly typed password is kept as its hash; the stored hash stays as it is.
			if (tbPass.Text != storedPass)
				settings.Pass = ((TaltaliaStoreServiceSettingsController)_controller).GetPasswordHash(tbPass.Text);
			settings.ExpireHours = (int)nudExpireHours.Value;
			// When no supplier is picked, 0 is stored rather than whatever Id reports.
			settings.SupplierId = ucSupplier.RowItem == null ? 0 : ucSupplier.Id;
			settings.OnlySupplierCodes = chbOnlySupplierCodes.Checked;
			settings.DisableUploadPriceList = chbDisableUploadPriceList.Checked;
			// The store list is replaced rather than merged, so stores removed in the control also
			// leave the settings.
			settings.Stores.Clear();
			settings.Stores.AddRange(ucStores.Items);
		}

		public void SetControlsState(bool canModify)
		{
			// Every editor, including the store list, is disabled for read-only access.
			foreach (Control control in new Control[] { tbUrl, nudClientId, tbClientName, tbLogin, tbPass, nudExpireHours, ucSupplier, chbOnlySupplierCodes, chbDisableUploadPriceList, ucStores })
				control.Enabled = canModify;
		}

		public bool ValidateObject(IBusinessObject editObject)
		{
			return ((TaltaliaStoreServiceSettingsController)_controller).ValidateObject(editObject);
		}
	}
}
