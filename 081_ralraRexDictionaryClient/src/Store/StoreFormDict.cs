/*
 * Edits one store record in a dialog, for editing, copying or creating it. InitForm must run
 * first: it gets the store business object, loads or builds the STORE entity in editedItem, sets
 * control visibility from licence and settings, fills the combo boxes, then calls Item2Controls.
 * On save, Controls2Item copies the controls back into editedItem, ValidateControls checks it, and
 * only a null result leads to storeBl.Save. The contractor buttons and the tax-system combo write
 * straight into editedItem as the user acts, while every other field reaches it only through
 * Controls2Item.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.Controls.NewControls;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.Store
{
	public partial class StoreFormDict : BaseDialogForm
	{
		public StoreFormDict()
		{
			InitializeComponent();
		}

		// Редактируемая сущность
		private STORE editedItem;
		private STORE_BL storeBl;
		private STORE_TYPE_BL storeTypeBl;
		private IGridController controller;

		/// <summary>
		/// Creates the store-type business object on first read; the setter lets a caller supply
		/// its own instance instead.
		/// </summary>
		public STORE_TYPE_BL StoreTypeBl
		{
			get
			{
				if (storeTypeBl == null)
				{
					storeTypeBl = new STORE_TYPE_BL();
				}
				return storeTypeBl;
			}
			set { storeTypeBl = value; }
		}

		/// <summary>
		/// These properties query the business objects on every read, so ValidateControls rechecks
		/// the store-type setting at save time. DefaultCheckBoxEnabled needs storeBl, which stays
		/// null until InitForm has run.
		/// </summary>
		private bool StoreTypeEnabled => StoreTypeBl.IsStoreTypeAccountingEnabled( );
		private bool DefaultCheckBoxEnabled => storeBl.IsDefaultStoreEnabled();
		private bool DisableInternalBarcode => StoreTypeBl.IsDisableInternalBarcode();

		public void InitForm(IGridController controller, EEditMode editMode)
		{
			this.controller = controller;
			// Entry from a grid: the controller is kept so the create branch can read the
			// @ID_CONTRACTOR parameter from it.
			InitForm(controller.RowId(), editMode);
		}

		public void InitForm(long rowId, EEditMode editMode)
		{
			// Called directly without a controller, the create branch has no grid parameter and
			// falls back to the own contractor.
			selectContractor.CloseButtonClick += selectContractor_CloseButtonClick;
			selectContractor.SelectButtonClick += selectContractor_SelectButtonClick;
			selectContractor.SelectButtonShortcut = Keys.Return;

			// Both extra pricing-model selectors and their labels are shown only when the
			// Distribution module is licensed.
			lPricingModelOptPrice.Visible = mpsPricingModelOptPrice.Visible = LicenseChecker.TryModuleLicensed(LicensedModules.Distribution);
			lPricingModelIsg.Visible = mpsPricingModelIsg.Visible = LicenseChecker.TryModuleLicensed(LicensedModules.Distribution);

			storeBl = (STORE_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof (STORE_BL));

			if (editMode == EEditMode.Edit)
			{
				// Загрузка редактируемой записи
				editedItem = (STORE)storeBl.Load(rowId);
			}
			else if (editMode == EEditMode.Copy)
			{
				// Копирование редактируемой записи
				editedItem = (STORE)storeBl.Load(rowId);

				// The copy gets ID 0 and a new GUID string as its mnemocode, so it keeps neither
				// the source's key nor its code.
				editedItem.ID_STORE = 0;
				editedItem.MNEMOCODE = Guid.NewGuid().ToString();
			}
			else
			{
				// Создание новой записи
				editedItem = new STORE();

				// определить контрагента для автоматического заполнения полей
				long idContractor = -1;
				var contractorBl = (CONTRACTOR_BL) ralraRex.Common.BLProvider.Instance.GetBL(typeof (CONTRACTOR_BL));
				CONTRACTOR contractor = null;
				if (controller != null)
				{
					idContractor = Utils.GetLong(controller.GetParameterValue("@ID_CONTRACTOR"));
				}
				// A positive grid parameter loads that contractor; the default of -1 or any value
				// of 0 or less uses GetSelfContractor1 instead.
				contractor = idContractor > 0 ? (CONTRACTOR) contractorBl.Load(idContractor) : contractorBl.GetSelfContractor1();
				// A missing contractor, or one with ID 0, leaves ID_CONTRACTOR at 0, which
				// ValidateControls then reports.
				if ((contractor != null) && (contractor.ID_CONTRACTOR != 0))
				{
					editedItem.ID_CONTRACTOR = contractor.ID_CONTRACTOR;
					editedItem.CONTRACTOR_NAME = contractor.NAME;
				}				
			}

			// When store-type accounting is off, the selector is hidden and ValidateControls also
			// skips its check.
			ralraRexLabel3.Visible = storeTypeSelector.Visible = StoreTypeEnabled;
			ralraRexLabel5.Visible = cbIsInternalBarcode.Visible = DisableInternalBarcode;
			DefaultCheckBox.Visible = DefaultCheckBoxEnabled;

			//Инициализация combobox учета по ВШК
			Array enums = Enum.GetValues(typeof (IsInternalBarcode));
			// One description per IsInternalBarcode value, in enum order; index 0 is only a
			// default until Item2Controls picks the stored value.
			IsInternalBarcodeDescription[] itemCodes = new IsInternalBarcodeDescription[enums.Length];
			for (int i = 0; i < enums.Length; i++)
			{
				var code = (IsInternalBarcode)enums.GetValue(i);
				var itemCode = new IsInternalBarcodeDescription(code);
				itemCodes[i] = itemCode;
			}

			cbIsInternalBarcode.Items.AddRange(itemCodes);
			cbIsInternalBarcode.SelectedIndex = 0;
            //Инициализация comboBox системы налогообложения
            if (snoTypesComboBox.Items.Count == 0)
            {
                // The Count check stops a repeated InitForm from adding the tax systems twice.
                try
                {
                    foreach (var snoType in Enum.GetValues(typeof(ralraRex.MetaData.Enums.SNO_TYPE)))
                        snoTypesComboBox.Items.Add(EnumDescriptionAttribute.GetEnumDescription<ralraRex.MetaData.Enums.SNO_TYPE>((ralraRex.MetaData.Enums.SNO_TYPE)snoType));
                    // The stored SNO integer is turned into its description and looked up by text;
                    // if no item matches, IndexOf gives -1 and the selection is cleared. Setting
                    // the index raises SelectedIndexChanged, which writes SNO back into
                    // editedItem.
                    string snoTypeDescription = EnumDescriptionAttribute.GetEnumDescription<ralraRex.MetaData.Enums.SNO_TYPE>((ralraRex.MetaData.Enums.SNO_TYPE)editedItem.SNO);
                    int index = snoTypesComboBox.Items.IndexOf(snoTypeDescription);
                    snoTypesComboBox.SelectedIndex = index;
                }
                catch (ArgumentException exc)
                {
                    MessageBox.Show(exc.Message, "Ошибка при извлечении данных о типах СНО", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    Logger.Exception(exc);
                }
                
            }
            
			// Перемещение данных из сущности в контролы
			Item2Controls();
		}

		private void SetInternalBarcode(string reason)
		{
			// ComboBox finds SelectedItem by Equals, so the new description object selects an
			// existing item only if it compares equal to it.
			cbIsInternalBarcode.SelectedItem = new IsInternalBarcodeDescription(IsInternalBarcodeDescription.GetInternalBarcode(reason));
		}

		// Проверка контролов окна на заполнение их пользователем
		protected string ValidateControls()
		{
			// Messages are joined with "\r\n", and null means valid. Each failing control takes
			// focus in turn, so the last one keeps it. Example: an empty name and a pricing model
			// Id of 0 give two lines, with focus left on mpsPricingModel.
			string result = null;
			if (teName.ValueIsNull)
			{
				if (teName.CanFocus) teName.Focus();
				result += "Не заполнено наименование.";
			}
			// проверка того, что контрагент выбран
			if (editedItem.ID_CONTRACTOR == 0)
			{ 
				selectContractor.Focus();
				if (result != null) result += "\r\n";
				result += "Контрагент";
			}

			if (StoreTypeEnabled)
			{
				if ((editedItem.ID_STORE_TYPE_GLOBAL == Guid.Empty))
				{
					storeTypeSelector.Focus();
					if (result != null) result += "\r\n";
					result += "Не заполнен тип склада.";
				}
			}
			if (mpsPricingModel.Id == 0)
			{
				if (mpsPricingModel.CanFocus) mpsPricingModel.Focus();
				if (result != null) result += "\r\n";
				result += "Не выбрана модель ценообразования.";
			}
			return result;
		}

		// Перемещение данных из сущности в контролы
		protected void Item2Controls()
		{
			teName.Value = editedItem.NAME;
			textMnemocode.Value = editedItem.MNEMOCODE;
			chkIsAccountable.Checked = editedItem.IS_ACCOUNTABLE;
			mpsPricingModel.Id = editedItem.ID_PRICING_PRICING_MODEL;
			mpsPricingModelOptPrice.Id = editedItem.ID_PRICING_MODEL_OPT_PRICE;
			mpsPricingModelIsg.Id = editedItem.ID_PRICING_MODEL_ISG;
			selectContractor.ValueId = editedItem.ID_CONTRACTOR;
			selectContractor.Value = editedItem.CONTRACTOR_NAME;
			storeTypeSelector.Guid =  editedItem.ID_STORE_TYPE_GLOBAL;
			invCustSelector.Guid = editedItem.INVENTORY_CUSTODIAN;
			DefaultCheckBox.Checked = editedItem.IS_DEFAULT;
			tbPropertyMainStore.Value = editedItem.PRIORITY_DISTRIBUTION;
			chbIsWholesaleAccounting.Checked = editedItem.IS_WHOLESALE_ACCOUNTING;
			chbKizScanning.Checked = editedItem.KIZ_SCANNING;
			chbIsReferencePrices.Checked = editedItem.IS_REFERENCE_PRICES;
			// The boolean is passed as the text "Yes" or "No", the same enum names that
			// Controls2Item compares against.
			SetInternalBarcode(editedItem.IS_INTERNAL_BARCODE ? "Yes" : "No");
			replNetwork.SetGuid(editedItem.ID_REPLICATION_NETWORK);
			// The replication network can be changed only at the centre node, and it is shown only
			// when replication networks are in use.
			labelNetwork.Enabled = replNetwork.Enabled = ralraRex.MetaData.ReplicationInfo.ReplicationInfo.IsReplConfigSelfIsCenter();
			labelNetwork.Visible = replNetwork.Visible = ralraRex.MetaData.ReplicationInfo.ReplicationInfo.IsUseReplicationNetwork();

			mpsExternalContractor.Id = editedItem.ID_EXTERNAL_CONTRACTOR;

			// Stored value 1 selects item 0 ("Выгружать"); any other value selects item 1.
			// Controls2Item maps back the other way, so a stored 2 is saved as 0.
			edmSendingTypeComboBox.SelectedIndex = editedItem.EDM_SENDING_TYPE == 1 ? 0 : 1;

			// This is set after KIZ_SCANNING, so a hospital store's CheckedChanged handler forces
			// KIZ scanning on and locks it, whatever value was loaded.
			chbHospitalApteka.Checked = editedItem.IS_HOSPITAL_APTEKA;
			chbUsePricingModelSampleParameters.Checked = editedItem.IS_USE_PRICING_MODEL_SAMPLE_PARAMETERS;
		}

		// Перемещение данных из контролов в сущность
		protected void Controls2Item()
		{
			editedItem.NAME = teName.Value;
			editedItem.MNEMOCODE = textMnemocode.Value;
			editedItem.IS_ACCOUNTABLE = chkIsAccountable.Checked;
			editedItem.ID_PRICING_PRICING_MODEL = mpsPricingModel.Id;
			editedItem.ID_PRICING_MODEL_OPT_PRICE = mpsPricingModelOptPrice.Id;
			editedItem.ID_PRICING_MODEL_ISG = mpsPricingModelIsg.Id;
			editedItem.ID_CONTRACTOR = selectContractor.ValueId;
			editedItem.ID_STORE_TYPE_GLOBAL = storeTypeSelector.Guid;

			// Отсутствие материально-ответственного для склада равнозначно нулевому значению 
			editedItem.INVENTORY_CUSTODIAN = invCustSelector.Guid;
			// The priority is kept only while the numeric box is enabled, that is, when the chosen
			// store type's code is MAIN; otherwise 0 is stored.
			editedItem.PRIORITY_DISTRIBUTION = tbPropertyMainStore.Enabled ? (int)tbPropertyMainStore.Value : 0;
			// True only when the selected enum value's name is exactly "Yes".
			editedItem.IS_INTERNAL_BARCODE = ((((IsInternalBarcodeDescription)cbIsInternalBarcode.SelectedItem).IsInternalBarcode).ToString() == "Yes")? true : false;
			editedItem.IS_DEFAULT = DefaultCheckBox.Checked;
			editedItem.IS_WHOLESALE_ACCOUNTING = chbIsWholesaleAccounting.Checked;
			editedItem.KIZ_SCANNING = chbKizScanning.Checked;
			editedItem.IS_REFERENCE_PRICES = chbIsReferencePrices.Checked;
			editedItem.ID_REPLICATION_NETWORK = replNetwork.Guid;
			editedItem.ID_EXTERNAL_CONTRACTOR = mpsExternalContractor.Id;
			editedItem.EDM_SENDING_TYPE = edmSendingTypeComboBox.SelectedIndex == 1 ? 0 : 1;
			editedItem.IS_HOSPITAL_APTEKA = chbHospitalApteka.Checked;
			editedItem.IS_USE_PRICING_MODEL_SAMPLE_PARAMETERS = chbUsePricingModelSampleParameters.Checked;

		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Controls go into the entity first because ValidateControls reads editedItem. On
			// failure the entity has already been updated, and the dialog stays open and only
			// shows the message.
			Controls2Item();

			string validationMessage = ValidateControls();
			if (validationMessage == null)
			{
				storeBl.Save(editedItem);
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				Logger.ShowInfo(validationMessage);
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void selectContractor_CloseButtonClick(object sender, EventArgs e)
		{
			// Clearing resets both the entity and the control to ID 0, so a save without a new
			// choice fails validation.
			if (editedItem == null) return;
			editedItem.CONTRACTOR_NAME = string.Empty;
			editedItem.ID_CONTRACTOR = 0;
			selectContractor.Value = string.Empty;
			selectContractor.ValueId = 0;
		}

		// Обработчик нажатия на кнопку выбора контрагента
		private void selectContractor_SelectButtonClick(object sender, EventArgs e)
		{
			// The using block disposes the picker. Its filter starts from the current text, and
			// the contractor changes only on OK with a non-null result.
			using (ContractorSelectWrapper contractorSelect = new ContractorSelectWrapper())
			{
				contractorSelect.SetFilter(selectContractor.Value);
				if (contractorSelect.Show() == EChooseResult.OK)
				{
					if (contractorSelect.Contractor != null)
					{
						CONTRACTOR contractor = (CONTRACTOR)contractorSelect.Contractor;
						editedItem.CONTRACTOR_NAME = contractor.NAME;
						editedItem.ID_CONTRACTOR = contractor.ID_CONTRACTOR;
						selectContractor.Value = contractor.NAME;
						selectContractor.ValueId = contractor.ID_CONTRACTOR;
					}
				}
			}
		}

		private void storeTypeSelector_ValueChanged(object sender, EventArgs e)
		{
			// The priority box is enabled only for a store type whose Code is "MAIN"; clearing the
			// type disables it.
			tbPropertyMainStore.Enabled = ((CommonEx.Controls.MetaPluginDictionarySelectControl)sender).Code == "MAIN";
		}

        private void snoTypesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Turns the shown description back into the enum through its description
                // attribute; an ArgumentException is shown and logged, and SNO keeps its old
                // value.
                ralraRex.MetaData.Enums.SNO_TYPE newSNOType =
                    (ralraRex.MetaData.Enums.SNO_TYPE)EnumDescriptionAttribute.Parse(typeof(ralraRex.MetaData.Enums.SNO_TYPE), snoTypesComboBox.SelectedItem.ToString());
                editedItem.SNO = (int)newSNOType;
            }
            catch (ArgumentException exc)
            {
                MessageBox.Show(exc.Message, "Ошибка при сохранении", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Logger.Exception(exc);
            }
        }

		private void cbHospitalApteka_CheckedChanged(object sender, EventArgs e)
		{
			SetCheckBoxKizScanning();
		}

		private void SetCheckBoxKizScanning()
		{
			// A hospital pharmacy forces KIZ scanning on and locks the box. Unchecking hospital
			// only unlocks it and leaves it checked.
			if (chbHospitalApteka.Checked)
			{
				chbKizScanning.Checked = true;
				chbKizScanning.Enabled = false;
				return;
			}
			chbKizScanning.Enabled = true;
		}
	}
}
