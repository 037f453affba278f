/*
 * Edits and persists one contractor record from this dialog. The save command runs the validation
 * first and stops if it reports a problem. It then copies the editor values onto the edited
 * contractor and rebuilds its group links, motivation bonuses and display name. After that it
 * saves the contractor and its internet-order lists, refreshes the parent list and saves
 * price-list export settings if that tab was opened. Tab switching loads the invoice readers, the
 * price-list export settings and the layout lazily, and the employee tab is refused until the
 * contractor has an ID. A one-shot flag lets an outside caller focus the invoice reader combo and
 * have it drop down.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ralraRex.Common;
using ralraRex.Controls;
using ralraRex.Controls.Windows;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.Common.DigitalInvoice;
using ralraRex.DigitalInvoice;
using ralraRex.PList.Data.Exporters;
using ralraRex.Dictionary.Client.Contractor;
using EnumConverters = ralraRex.Common.EnumConverters;

namespace ralraRex.Dictionary.Client
{
    public partial class ContractorForm : DialogBase
    {
        /// <summary>
        /// Save command handler: returns true only when validation passes and every step up to the
        /// price-list settings completes; any exception is shown through Logger and the method
        /// returns false, so a partial save can still have happened if a later step throws.
        /// </summary>
        bool ContractorForm_CommandSave(object sender)
        {
            try
            {
                // NoValidatedControls returns true to cancel, so a true result here aborts the
                // save before anything on the contractor is changed.
                if (NoValidatedControls())
                    return false;

                // Both grids are written back into the contractor and its import/export data
                // before the individual field assignments below.
                ManipulateWithXmlDetail(grPathImportExport, editItem.Contractor, true);
                ManipulateWithXmlDetail(grImportExport, editItem.Contractor.IMPORT_EXPORT, true);

                editItem.Contractor.CODE = this.teContractorCode.Text;
                editItem.Contractor.DOC_PREFIX = textDocPrefix.Text;
                editItem.Contractor.MOTIVATION_PERCENT = MotivationPercent.Value;
                editItem.Contractor.LEGAL_PERS = this.tbLegalPersName.Text;
                editItem.Contractor.LEGAL_PERS_SHORT = this.tbLegalPersShortName.Text;
                editItem.Contractor.EXPORT_ACCESS_POINT = mpsAPExport.Code;
                editItem.Contractor.IS_COMITTENT = cbIsComittent.Checked;

                CONTRACTOR contractor;

                // When the filial box is unchecked, the editor and the FILIAL_NAME property are
                // both cleared before SmartManager.Save runs, so neither holds a stale filial name
                // at that point.
                if (!chkIsFilial.Checked)
                    txtFilialName.Value = editItem.Contractor.FILIAL_NAME = null;
                SmartManager.Save(this, editItem.Contractor);

                editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME = beInvoiceLoaderSettingsFile.Text;
                editItem.Contractor.INVOICE_ACCESS_POINT = mpsInvoiceAccessPoint.Code;
                editItem.Contractor.UPDATE_INFORM_ACCESS_POINT = mpsUpdateInformAccessPoint.Code;
                editItem.Contractor.IS_MEMBER_OF_THE_EEC = chkIsEEC.Checked;
                editItem.Contractor.DAYS_OF_DEFERRED_PAYMENT = Convert.ToInt16(numDeferredPayment.Value);
                editItem.Contractor.DAYS_OF_DELIVERY = Convert.ToInt16(numDelivery.Value);
                editItem.Contractor.MCOD = txtMcod.Text;
                editItem.Contractor.MED_LIC = tbMedLic.Text;
                editItem.Contractor.MED_DATE = dtDataMedLic.Value;
                editItem.Contractor.FARM_LIC = tbFarmLic.Text;
                editItem.Contractor.FARM_DATE = dtDateFarmLic.Value;
                editItem.Contractor.LIC_2 = tb2Lic.Text;
                editItem.Contractor.LIC2_DATE = dt2Lic.Value;
                editItem.Contractor.LIC_3 = tb3Lic.Text;
                editItem.Contractor.LIC3_DATE = dt3Lic.Value;
                editItem.Contractor.IS_WHOLESALE_MARKUP_ONLY = chbIsWholesaleMarkupOnly.Checked;
                editItem.Contractor.MED_BEGIN_DATE = dtpMedBeginDate.Checked ? (DateTime?)dtpMedBeginDate.Value : null;
                editItem.Contractor.FARM_BEGIN_DATE = dtpFarmBeginDate.Checked ? (DateTime?)dtpFarmBeginDate.Value : null;

                editItem.Contractor.KIZ_HOST = textKizHost.Text;
                editItem.Contractor.KIZ_CLIENT_ID = textKizClientId.Text;
                editItem.Contractor.KIZ_CLIENT_SECRET = textKizClientSecret.Text;
                editItem.Contractor.KIZ_EF_HOST = textKizEfHost.Text;
                editItem.Contractor.KIZ_EF_PORT = (int)numericKizEfPort.Value;
                editItem.Contractor.KIZ_EF_USE = checkKizEfUse.Checked;
                editItem.Contractor.KIZ_IS_FL = checkKizIsFl.Checked;
                editItem.Contractor.IMPORT_FROM_MDLP = checkBoxImportPacketsFromMDLP.Checked;

                // The user list is replaced rather than merged, so users removed in the editor
                // disappear from the saved contractor.
                editItem.Contractor.Users.Clear();
                editItem.Contractor.Users.AddRange(ucMetaUser.Items);

                CONTRACTOR_BL contractorBL = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof (CONTRACTOR_BL));
                // Group links are rebuilt from the checked list using the contractor's current ID,
                // which is still 0 for a contractor not yet saved.
                FillContractorGroup(editItem.Contractor.ID_CONTRACTOR);

                // The display name is rebuilt only when a non-blank prefix or suffix exists;
                // otherwise NAME keeps whatever value it already had.
                if ((editItem.Contractor.NAME_PREFIX != null && !string.IsNullOrEmpty(editItem.Contractor.NAME_PREFIX.Trim())) || 
                    (editItem.Contractor.NAME_SUFFIX != null && !string.IsNullOrEmpty(editItem.Contractor.NAME_SUFFIX.Trim())))
                {
                    string prefix = editItem.Contractor.NAME_PREFIX == null || string.IsNullOrEmpty(editItem.Contractor.NAME_PREFIX.Trim()) ? string.Empty : string.Format("{0} ", editItem.Contractor.NAME_PREFIX.Trim());
                    string suffix = editItem.Contractor.NAME_SUFFIX == null || string.IsNullOrEmpty(editItem.Contractor.NAME_SUFFIX.Trim()) ? string.Empty : string.Format(" {0}", editItem.Contractor.NAME_SUFFIX.Trim());
                    // Each part is trimmed and given one separating space, e.g. prefix " A ",
                    // LicenseOwner "Owner", suffix "B" gives "A Owner B"; with a blank suffix the
                    // result is "A Owner".
                    editItem.Contractor.NAME = string.Format("{0}{1}{2}", prefix, editItem.LicenseOwner, suffix);
                }

                editItem.Contractor.ID_REPLICATION_NETWORK = replNetwork.Guid;

                //Мотивация
                CONTRACTOR_ATTRIBUTES cntrAttr = new CONTRACTOR_ATTRIBUTES();
                // Every control in the motivation panel is assumed to be a ContractorMotivationUC;
                // the cast in foreach throws for any other control type.
                foreach (ContractorMotivationUC item in flowLayoutPanelMotivation.Controls)
                {
                    CONTRACTOR_BONUS cntrBonus = new CONTRACTOR_BONUS();
                    item.Control2Object(cntrBonus);
                    //Если бонус не заполнен, то не сохраняем 
                    if (cntrBonus.IdStores.Count == 0 && cntrBonus.IdGoodsGroups.Count == 0)
                        continue;
                    cntrAttr.CONTRACTOR_BONUSES.BONUSES.Add(cntrBonus);
                }
                // The collected bonuses are stored as a serialized string in BONUSES, not as child
                // rows.
                editItem.Contractor.BONUSES = CONTRACTOR_ATTRIBUTES.SerializeObject(cntrAttr.CONTRACTOR_BONUSES, false);
                // The margin code comes from parsing the combo's display text back into the
                // EMarginType enum by its description, so the combo items must match those
                // descriptions exactly.
                editItem.Contractor.MARGIN_CODE = (int)EnumConverters.EnumDescription.Parse(typeof(CONTRACTOR_BONUS.EMarginType), comboBoxBonusDefaultVariant.Text);
                editItem.Contractor.EQUAIRING_PROCENT = ralraRexNumericBoxEquairingProcent.Value;
                editItem.Contractor.ENCASHMENT_PROCENT = ralraRexNumericBoxEncashmentProcent.Value;
                
                // With no selected acceptance type the value becomes -1 rather than null, so
                // KIZ_ACCEPTION_TYPE is always given a number.
                int? acceptionType = cbeKizTypeAcception.SelectedValue != null ? (int)cbeKizTypeAcception.SelectedValue : -1;
                editItem.Contractor.KIZ_ACCEPTION_TYPE = (short?)acceptionType;
                editItem.Contractor.TRUSTED_SUPPLIER = checkTrustedSupplier.Checked;
                editItem.Contractor.ZDR_TOKEN = textBoxZdrToken.Text;
                editItem.Contractor.ZDR_APT_CODE = textBoxZdrAptCode.Text;
                editItem.Contractor.ZDR_REGION_CODE = textBoxZdrRegionCode.Text;
                editItem.Contractor.BONUS_MZ = this.numBoxBonusRegCardMyHealth.Value;
                editItem.Contractor.BONUS_MZ_ACTIVE = this.cbBonusRegCardMyHealth.Checked;
                editItem.Contractor.SKIP_PROFIT_CHECK_TYPE = (int)EnumConverters.EnumDescription.Parse(typeof(CONTRACTOR_BONUS.ESkipProfitCheckType), comboBoxSkipProfitCheckType.Text);
                editItem.Contractor.EDM_OPERATOR_TYPE = edmOperatorComboBox.SelectedIndex;
                // The start date is written only when an EDM operator other than index 0 is
                // chosen; otherwise EDM_START_DATE keeps its earlier value.
                if (editItem.Contractor.EDM_OPERATOR_TYPE != 0)
                    editItem.Contractor.EDM_START_DATE = edmStartDateTimePicker.Value;
                editItem.Contractor.EDM_EXTERNAL_ID = edmExternalIdTextBox.Text;
                editItem.Contractor.EDM_BOX_ID = edmBoxIdTextBox.Text;
                editItem.Contractor.EDM_DEPARTMENT_ID = edmDepartmentIdTextBox.Text;
                editItem.Contractor.EDM_PARTICIPANT = checkBoxEDMParticipantGardelia.Checked;

                // настройки для ЗАЗ Интернет
                editItem.Contractor.PERIOD_REGL_BUILD_INTERNET_ORDER = (int)nbPeriodReglBuildInternetOrder.Value;
                editItem.Contractor.SUM_PENALTY_INTERNET_ORDER = nbSumPenaltyInternetOrder.Value;
                editItem.Contractor.SUM_PREMIUM_INTERNET_ORDER = nbSumPremiumInternetOrder.Value;
                editItem.Contractor.MOTIVATION_ACTIVE_INTERNET_ORDER = cbMotivationActiveInternetOrder.Checked;
                editItem.Contractor.BONUS_ADD_SALE_INTERNET_ORDER = nbBonusAddSaleInternetOrder.Value;
                editItem.Contractor.BONUS_UNIT_ADD_SALE_INTERNET_ORDER = (int)EnumConverters.EnumDescription.Parse(typeof(CONTRACTOR_BONUS.EBonusUnitAddSaleInternetOrder), comboBoxBonusUnitAddSaleInternetOrder.Text);
                editItem.Contractor.MOTIVATION_ACTIVE_ADD_SALE_INTERNET_ORDER = cbMotivationActiveAddSaleInternetOrder.Checked;
                editItem.Contractor.NO_AUTOCOMPLAINT = checkBoxComplaint.Checked;
                editItem.Contractor.IS_HUB = checkBoxIsHub.Checked;
                editItem.Contractor.RELATION_NAME_2_CO = textBoxRelationName2CO.Text.Trim();

                // Save returns the stored contractor's ID, and the internet-order employees,
                // delivery points and addresses are saved under that ID afterwards.
                long idContractor = contractorBL.Save(editItem.Contractor);
                internetOrderEntityBl.Save(idContractor, internetOrderEmployeeList, internetOrderDpList, internetOrderAddressList);
            
                // The saved row is read back so the parent list is updated with the server's state
                // rather than the edited object.
                contractor = contractorBL.GetRow(idContractor);
                if (!chkFormWithoutPlugin)
                    base.ParentList.MasterRowUpdate(contractor);

                // The edited object takes the saved ID, so a new contractor stops having ID 0; the
                // tab check for internet-order employees relies on this.
                editItem.Contractor.ID_CONTRACTOR = contractor.ID_CONTRACTOR;

                // Price-list settings are saved only if the price-list tab was opened and
                // initialized during this session, so the stored settings are not overwritten with
                // defaults otherwise.
                if (priceListExport.IsInitialized)
                    SavePriceListExportSettings(contractor.ID_CONTRACTOR_GLOBAL, priceListExport.GetSettings());

                return true;
            }
            catch (Exception ex)
            {
                Logger.ShowDialog(ex);
            }
            return false;
        }

        /// <summary>
        /// Vetoes check-state changes in the group list: any real change is reverted unless the
        /// form is adding a contractor and currentGroupId is 0. With a preset group or in edit
        /// mode, the group checks are read-only.
        /// </summary>
        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            bool mustNotChangeState = e.CurrentValue != e.NewValue;
            bool isAdd = (editMode == EEditMode.Add) && (currentGroupId == 0);
            if (mustNotChangeState && !isAdd)
            {
                e.NewValue = e.CurrentValue;
            }
        }

        /// <summary>
        /// Fills the group list with all non-deleted groups and checks those matching
        /// currentGroupId or already linked to the contractor itemId.
        /// </summary>
        void InitListContractorGroup(long itemId)
        {
            // The veto handler is detached while the list is filled so that the programmatic
            // SetItemChecked calls are not reverted by OnItemCheck; it is attached again at the
            // end.
            listContractorGroup.CheckedListBox.ItemCheck -= new ItemCheckEventHandler(OnItemCheck);
            arrAllGroup.Clear();
            listContractorGroup.Items.Clear();
            ArrayList arrContractorGroup = groupBl.List("date_deleted is null");
            // If the group query returns null, the method returns with the handler still detached,
            // so the list is left editable.
            if (arrContractorGroup == null) return;
            foreach (CONTRACTOR_GROUP group in arrContractorGroup)
            {
                arrAllGroup.Add(group);
                listContractorGroup.Items.Add(group.NAME, group.ID_CONTRACTOR_GROUP == currentGroupId);
            }

            CONTRACTOR_2_CONTRACTOR_GROUP_BL cntg2cntBL = new CONTRACTOR_2_CONTRACTOR_GROUP_BL();
            ArrayList arrCntg2cnt = cntg2cntBL.List(String.Format("ID_CONTRACTOR={0}", itemId));
            // Links are matched to groups by name, and i follows the order in which groups were
            // added to the list; if two groups share a name, both items get checked.
            foreach (CONTRACTOR_2_CONTRACTOR_GROUP cntg2cnt in arrCntg2cnt)
            {
                int i = 0;
                foreach (CONTRACTOR_GROUP group in arrContractorGroup)
                {
                    if (group.NAME == cntg2cnt.CONTRACTOR_GROUP_NAME)
                        listContractorGroup.SetItemChecked(i, true);
                    i++;
                }
            }
            listContractorGroup.CheckedListBox.ItemCheck += new ItemCheckEventHandler(OnItemCheck);
        }

        /// <summary>
        /// Rebuilds CONTRACTOR_GROUP_LIST from the checked items, matching by group name, with a
        /// link ID of 0 for every entry.
        /// </summary>
        private void FillContractorGroup(long ItemId)
        {
            editItem.Contractor.CONTRACTOR_GROUP_LIST.Clear();
            foreach (CONTRACTOR_GROUP group in arrAllGroup)
            {
                if (!listContractorGroup.CheckedItems.Contains(group.NAME))
                    continue;
                CONTRACTOR_2_CONTRACTOR_GROUP cntg2cntToAdd = new CONTRACTOR_2_CONTRACTOR_GROUP();
                cntg2cntToAdd.CONTRACTOR_GROUP_NAME = group.NAME;
                cntg2cntToAdd.ID_CONTRACTOR = ItemId;
                cntg2cntToAdd.ID_CONTRACTOR_2_CONTRACTOR_GROUP = 0;
                cntg2cntToAdd.ID_CONTRACTOR_GROUP = group.ID_CONTRACTOR_GROUP;
                editItem.Contractor.CONTRACTOR_GROUP_LIST.Add(cntg2cntToAdd);
            }
        }

        /// <summary>
        /// Opens the options tab and marks the invoice reader combo for an automatic drop-down; the
        /// flag is consumed in tabPageImportExport_VisibleChanged.
        /// </summary>
        public void FocusOnDigitalInvoiceReaderName()
        {
            // Чтобы активировать поле, надо выделить его вкладку.
            tabControlMain.SelectedTab = tabPageOption;
            // The tab-change handler is called directly so the reader list is loaded and the
            // layout is adjusted before the combo is made active.
            tabControl1_SelectedIndexChanged(tabControlMain, EventArgs.Empty);

            // Активируем поле.
            ActiveControl = cbeDigitalInvoiceReaderName;

            // автоматом "кликнуть" по изменению ActiveControl на Control cbeDigitalInvoiceReaderName
            dropDownReaderName = true;
        }

        /// <summary>
        /// Drops down the reader combo once after FocusOnDigitalInvoiceReaderName. Nothing happens
        /// unless the flag is set, the options tab is shown and the combo is the active control.
        /// </summary>
        private void tabPageImportExport_VisibleChanged(object sender, EventArgs e)
        {
            if (dropDownReaderName && tabControlMain.Visible && tabControlMain.SelectedTab == tabPageOption && ActiveControl == cbeDigitalInvoiceReaderName)
            {
                // Раскрываем выпадающий список.

                cbeDigitalInvoiceReaderName.DroppedDown = true;

                if (cbeDigitalInvoiceReaderName.Items.Count > 0)
                {
                    // Index 0 is the empty entry that acLoadDigitalInvoiceReaders puts first, so
                    // this selects "no reader".
                    cbeDigitalInvoiceReaderName.SelectedIndex = 0;
                }

                // Clearing the flag means later visibility changes no longer open the list.
                dropDownReaderName = false;
            }
        }

        /// <summary>
        /// Returns true when saving must stop. Length problems are collected as warnings and each
        /// failing field takes focus in turn, so the last one keeps it. Date-range, mandatory-INN
        /// and INN-uniqueness errors stop the save at once without showing the collected warnings.
        /// </summary>
        private bool NoValidatedControls()
        {
            bool cancel = false;
            StringBuilder exceptionMessage = new StringBuilder();
            if (txtName.Value == null || txtName.Value.Trim() == "")
            {
                txtName.Focus();
                exceptionMessage.Append("Не указано Наименование.\r\n");
            }
            // A null value always fails, while an empty string passes. E.g. an INN of 5 characters
            // fails, while one of 10 or 12 characters, or an empty one, passes.
            if (txtINN.Value == null || (txtINN.Value.Length != 10 && txtINN.Value.Length != 12 && txtINN.Value.Length != 0))
            {
                txtINN.Focus();
                exceptionMessage.Append("Поле ИНН задано некорректно:длина допустимого значения 10 символов(юр лица) или 12(ИП).\r\n");
            }
            if (txtOKPO.Value == null || (txtOKPO.Value.Length != 10 && txtOKPO.Value.Length != 8 && txtOKPO.Value.Length != 0))
            {
                txtOKPO.Focus();
                exceptionMessage.Append("Поле OKПO задано некорректно:длина допустимого значения 8 или 10 символов.\r\n");
            }
            if (txtKPP.Value == null || (txtKPP.Value.Length != 9 && txtKPP.Value.Length != 12 && txtKPP.Value.Length != 0))
            {
                txtKPP.Focus();
                exceptionMessage.Append("Поле КПП задано некорректно:длина допустимого значения 9 или 12 символов.\r\n");
            }
            if (txtAccount.Value == null || (txtAccount.Value.Length != 20 && txtAccount.Value.Length != 0))
            {
                txtAccount.Focus();
                exceptionMessage.Append("Поле Счет задано некорректно:длина допустимого значения 20 символов.\r\n");
            }
            if (txtKorAccount.Value == null || (txtKorAccount.Value.Length != 20 && txtKorAccount.Value.Length != 0))
            {
                txtKorAccount.Focus();
                exceptionMessage.Append("Поле Корр.счет задано некорректно:длина допустимого значения 20 символов.\r\n");
            }
            if (txtBik.Value == null || (txtBik.Value.Length != 9 && txtBik.Value.Length != 0))
            {
                txtBik.Focus();
                exceptionMessage.Append("Поле БИК задано некорректно:длина допустимого значения 9 символов.\r\n");
            }
            // The date checks apply only when both pickers are checked; here a start date later
            // than the licence end date blocks the save.
            if (dtpMedBeginDate.Value > dtDataMedLic.Value && dtpMedBeginDate.Checked && dtDataMedLic.Checked)
            {
                MessageBox.Show("Дата лицензии на мед. деятельность не может быть больше даты окончания лицензии", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }
            if (dtpFarmBeginDate.Checked && dtDateFarmLic.Checked && dtpFarmBeginDate.Value > dtDateFarmLic.Value)
            {
                MessageBox.Show("Дата лицензии на фарм. деятельность не может быть больше даты окончания лицензии", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return true;
            }

            // The option value decides the INN rule: "Не проверять" skips the check,
            // "Предупреждать" adds a warning, and any other value blocks the save when INN is
            // empty.
            string controlInn = SysOption.GetValue("CONTRACTOR_INN_CONTROL");
            if (controlInn != "Не проверять" && string.IsNullOrEmpty(txtINN.Value))
            {
                string message = "Не заполнено поле ИНН.\r\n";
                if (controlInn == "Предупреждать")
                {
                    exceptionMessage.Append(message);
                }
                else
                {
	                MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
	                txtINN.Focus();
	                return true;
                }
            }

            CONTRACTOR_BL contractorBL = new CONTRACTOR_BL();
            // The uniqueness check runs on every save, with the filial flag, the INN and the
            // current contractor ID; any non-empty message returned blocks the save.
            string innError = contractorBL.CheckUniqueInnContractor(chkIsFilial.Checked, txtINN.Value, editItem.Contractor.ID_CONTRACTOR);

            if (!string.IsNullOrEmpty(innError))
            {
                MessageBox.Show(innError, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtINN.Focus();
                return true;
            }

            // Collected warnings are shown together with a Yes/No prompt; answering No cancels the
            // save.
            if (!string.IsNullOrEmpty(exceptionMessage.ToString()))
            {
                exceptionMessage.Append("Продолжить?");
                if (System.Windows.Forms.DialogResult.No == MessageBox.Show(exceptionMessage.ToString(), "Предупреждение", MessageBoxButtons.YesNo))
                    cancel = true;
            }

            // Motivation rules are checked only when the user has not already cancelled.
            if (!cancel)
                cancel = ValidatedContractorMotivation();
            return cancel;
        }

        /// <summary>
        /// Returns true and shows a message at the first bonus control that breaks a rule. The
        /// checks run in order: a switch must be on, each enabled switch needs entries, and the
        /// value must be nonzero.
        /// </summary>
        bool ValidatedContractorMotivation()
        {
            foreach (ContractorMotivationUC item in flowLayoutPanelMotivation.Controls)
            {
                CONTRACTOR_BONUS cntrBonus = new CONTRACTOR_BONUS();
                item.Control2Object(cntrBonus);
                if (!cntrBonus.EnabledStores && !cntrBonus.EnabledGoodsGroup)
	            {
		            // A lone bonus with both switches off and no entries is allowed as "no
		            // motivation". Two or more such bonuses fail.
		            if (flowLayoutPanelMotivation.Controls.Count == 1 && cntrBonus.IdStores.Count == 0 && cntrBonus.IdGoodsGroups.Count == 0)
                        continue;
                    MessageBox.Show("В разделе \"Мотивация\" для каждого бонуса должны быть включены переключатели \"Склады\" и/или \"Группы товаров\".");
                    return true;
	            }
                if(cntrBonus.EnabledStores && cntrBonus.IdStores.Count == 0) 
	            {
                    MessageBox.Show("В разделе \"Мотивация\" для каждого бонуса должен быть добавлен хотя бы один склад при включенном переключателе \"Склады\".");
                    return true;
	            }
                if(cntrBonus.EnabledGoodsGroup && cntrBonus.IdGoodsGroups.Count == 0) 
	            {
                    MessageBox.Show("В разделе \"Мотивация\" для каждого бонуса должна быть добавлена хотя бы одна группа товаров при включенном переключателе \"Группы товаров\".");
                    return true;
	            }
                if(cntrBonus.Value == 0) 
	            {
                    MessageBox.Show("В разделе \"Мотивация\" для каждого бонуса должно быть задано ненулевое значение.");
                    return true;
	            }
            }
            return false;
        }

        /// <summary>
        /// Lets the user pick an existing import folder, starting from the current value; the value
        /// changes only on OK.
        /// </summary>
        private void selectImport_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = digitalInvoicePathMsg;
            fbd.ShowNewFolderButton = false;
            fbd.SelectedPath = selectImport.Value;

            if (fbd.ShowDialog() == DialogResult.OK)  
            {
                selectImport.Value = fbd.SelectedPath;
            }
        }

        private void selectExport_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = digitalInvoicePathMsg;
            fbd.ShowNewFolderButton = false;
            fbd.SelectedPath = selectExport.Value;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                selectExport.Value = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Rebuilds the reader combo from the reader type map: an empty entry first, then one entry
        /// for each type that has a reader name attribute. If the map is null, the combo is left
        /// empty.
        /// </summary>
        private void acLoadDigitalInvoiceReaders()
        {
            // The data source is detached before clearing so that the item list can be emptied and
            // rebound to the new list.
            cbeDigitalInvoiceReaderName.DataSource = null;
            cbeDigitalInvoiceReaderName.Items.Clear();

            var readerMap = DigitalInvoiceReaderProvider.LoadTypeMap();
            if (readerMap != null)
            {
                var readerList = new List<DI_Reader>();

                // Добавляем пустую строку.
                readerList.Add(new DI_Reader(string.Empty, string.Empty));

                foreach (System.Type readerType in readerMap.Values)
                {
                    DigitalInvoiceReaderNameAttribute attr = DigitalInvoiceReaderProvider.GetDigitalInvoiceReaderNameAttribute(readerType);

                    if (attr != null)
                    {
                        readerList.Add(new DI_Reader(attr.Name, attr.DisplayName));
                    }
                }

                cbeDigitalInvoiceReaderName.DataSource = readerList;
            }
        }

        /// <summary>
        /// Handles tab changes: loads readers once and adjusts the options layout, refuses the
        /// employee tab for an unsaved contractor, and initializes the price-list editor on first
        /// visit.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == tabPageOption)
            {
                if (!mIsDigitalInvoiceReadersLoad)
                {
                    acLoadDigitalInvoiceReaders();
                    // The contractor's stored import provider is selected only on this first load;
                    // later visits keep the user's current selection.
                    cbeDigitalInvoiceReaderName.SelectedValue = editItem.Contractor.IMPORT_PROVIDER;

                    mIsDigitalInvoiceReadersLoad = true;
                }

                // The settings-file controls are enabled only when the contractor's
                // IMPORT_PROVIDER needs a settings file.
                bool fileSettingsRequired = InvoiceLoaderSettingsEditor.IsSettingsFileRequired(editItem.Contractor.IMPORT_PROVIDER);
                beInvoiceLoaderSettingsFile.Enabled = fileSettingsRequired;
                bInvoiceLoaderSetup.Enabled = fileSettingsRequired;

                // The complaint group box is placed below the lowest visible group box in the
                // first scrollable panel and made as wide as the widest one. E.g. boxes with
                // Top+Height of 300 and 420 put it at 420.
                var groupBoxesAllowedForCorrectPositioning = tabPageOption.Controls.OfType<XtraScrollableControl>().First().Controls.OfType<GroupBox>()
                    .Except(new[] { groupBoxComplaint });

                var arrayGroupBoxesAllowedForCorrectPositioning = groupBoxesAllowedForCorrectPositioning.Where(x => x.Visible).ToArray();
                
                groupBoxComplaint.Top = arrayGroupBoxesAllowedForCorrectPositioning.Max(x => x.Top + x.Height);
                groupBoxComplaint.Width = arrayGroupBoxesAllowedForCorrectPositioning.Max(x => x.Width);
            }

            // An ID of 0 means the contractor has not been saved, and the employee tab needs a
            // saved ID, so the user is sent back to the main tab.
            if (tabControlMain.SelectedTab == tpInternetOrderEmployee && editItem.Contractor.ID_CONTRACTOR == 0)
            {
                MessageBox.Show("Сохраните контрагента для ввода сотрудников", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                tabControlMain.SelectedTab = tabPageMain;
            }

            if (tabControlMain.SelectedTab == tabPriceLists && !priceListExport.IsInitialized)
            {
                var settings = LoadPriceListExportSettings(editItem.Contractor.ID_CONTRACTOR_GLOBAL);
                priceListExport.Initialize(settings);
            }
        }

        /// <summary>
        /// Returns default settings when none are stored; otherwise it keeps only the price-list
        /// IDs flagged as selected, with a null ID list treated as empty.
        /// </summary>
        PriceListExportSettings LoadPriceListExportSettings(Guid idContractor)
        {
            var settings = contractorBl.LoadPriceListExportSettings(idContractor);
            if (settings == null)
                return new PriceListExportSettings();

            var ids = settings.Ids == null ? Enumerable.Empty<Guid>() : settings.Ids.Where(i => i.IS_SELECTED).Select(i => i.ID_P_LIST);
            return new PriceListExportSettings(settings.ACCESS_POINT, (ExportFormat)settings.EXPORT_FORMAT, ids);
        }

        /// <summary>
        /// Stores the settings under the contractor's global ID, and each ID is written as
        /// selected. Together with the loader, this means only selected price lists survive a load
        /// and save round trip.
        /// </summary>
        void SavePriceListExportSettings(Guid idContractor, PriceListExportSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            CONTRACTOR_P_LIST_EXPORT_SETTINGS contractorSettings = new CONTRACTOR_P_LIST_EXPORT_SETTINGS()
            {
                ID_CONTRACTOR_GLOBAL = idContractor,
                ACCESS_POINT = settings.AccessPoint,
                EXPORT_FORMAT = (int)settings.Format,
                Ids = settings.Ids.Select(guid => new CONTRACTOR_P_LIST_EXPORT_IDS() { ID_CONTRACTOR_GLOBAL = idContractor, ID_P_LIST = guid, IS_SELECTED = true }).ToList()
            };

            contractorBl.SavePriceListExportSettings(contractorSettings);
        }
    }
}
