/*
 * Sets up the contractor edit dialog. The constructor shapes the tab pages and group boxes
 * according to whether the Gardelia module is licensed. InitForm takes the master grid's selected
 * row, builds the contractor for insert, edit or copy, and checks the matching right; the public
 * InitFormEdit overloads skip that step and take a contractor that is already loaded. Both paths
 * reach the private InitFormEdit, which copies the contractor's values into the controls and then
 * calls SetControlsState to apply the edit right. The motivation section builds one row control
 * per stored bonus and renumbers the rows as they are added or removed.
 */
namespace ralraRex.Dictionary.Client
{
    using ralraRex.Common;
    using ralraRex.Common.EnumConverters;
    using ralraRex.Controls;
    using ralraRex.Controls.NewControls;
    using ralraRex.Controls.Windows;
    using ralraRex.CommonEx;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Client.Contractor;
    using ralraRex.Dictionary.Client.Contractor.Actions;
    using ralraRex.Dictionary.Client.Tools;
    using ralraRex.Dictionary.Server;
    using ralraRex.Interfaces;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Enums;
    using ralraRex.MetaData.ReplicationInfo;
    using ralraRex.InternetOrder.BusinessLogic;
    using ralraRex.InternetOrder.BusinessObjects;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using EEditMode = ralraRex.Interfaces.EEditMode;
    using Logger = ralraRex.MetaData.Core.Logger;
    using ralraRex.Pricing.BusinessObjects;

    public partial class ContractorForm : DialogBase
    {
        private ArrayList arrAllGroup = new ArrayList();
        /// <summary>
        /// Stays -1 until InitForm reads the selected group from the master grid, so a form opened
        /// only through the public InitFormEdit overloads loads its current group with id -1.
        /// </summary>
        private long currentGroupId = -1L;
        private readonly INTERNET_ORDER_ENTITY_BL internetOrderEntityBl = new INTERNET_ORDER_ENTITY_BL();
        private STORE_BL storeBl = new STORE_BL();

        public ContractorForm()
        {
            // The licence is checked once per form instance, and isGardelia then picks between the
            // two layouts here and in InitFormEdit.
            isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia);
            contractorBl = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
            groupBl = new CONTRACTOR_GROUP_BL();

            DocumentForm = null;

            InitializeComponent();

            // The three internet-order tabs always start hidden; InitFormEdit adds them back only
            // for one specific contractor group.
            tabControlMain.TabPages.Remove(tpInternetOrderAddress);
            tabControlMain.TabPages.Remove(tpInternetOrderDP);
            tabControlMain.TabPages.Remove(tpInternetOrderEmployee);

            // With Gardelia licensed, the Nortavel tab and the ordinary EDM group box go away;
            // otherwise only the Gardelia EDM box is hidden, so just one of the two EDM boxes is
            // ever visible.
            if (isGardelia)
            {
                tabControlMain.TabPages.Remove(tabNortavel);
                edmGroupBox.Visible = false;
            }
            else
            {
                edmGardeliaGroupBox.Visible = false;
            }
            // The commission-agent box stays read-only whatever the edit right is, because neither
            // EnabledControls nor SetControlsState touches it.
            cbIsComittent.Enabled = false;
        }

        public IDocumentsForm DocumentForm { get; set; }

        /// <summary>
        /// Change tracking is left to SmartManager for this form, which InitFormEdit loads with the
        /// contractor's values.
        /// </summary>
        protected override bool HasChanges { get { return SmartManager.Changed(this); } }

        public ralraRexComboBoxEdit CbeDigitalInvoiceReaderName
        {
            get { return cbeDigitalInvoiceReaderName; }
            // Assigning here only swaps the field reference; the combobox already placed on the
            // form stays where it is.
            set { cbeDigitalInvoiceReaderName = value; }
        }

        /// <summary>
        /// Applies a single on/off switch to the editable fields, but a few settings ignore the
        /// argument: the A_COD and SBIS code boxes are always read-only, the corporate licence tab
        /// and tabPage1 are always removed, and the KIZ acceptance combobox is always shown and
        /// enabled.
        /// </summary>
        private void EnabledControls(bool enabled)
        {
            txtFullName.Enabled = enabled;
            txtName.Enabled = enabled;
            txtAccount.Enabled = enabled;
            txtAdress.Enabled = enabled;
            txtAdressOfBank.Enabled = enabled;
            txtBank.Enabled = enabled;
            txtBik.Enabled = enabled;
            txtEMail.Enabled = enabled;
            txtFO_OGRN.Enabled = enabled;
            txtINN.Enabled = enabled;
            txtKorAccount.Enabled = enabled;
            txtKorBank.Enabled = enabled;
            txtKPP.Enabled = enabled;
            txtOKPO.Enabled = enabled;
            txtPhone.Enabled = enabled;
            txtOKOHN.Enabled = enabled;
            tbLegalPersShortName.Enabled = enabled;
            tbLegalPersName.Enabled = enabled;
            listContractorGroup.Enabled = enabled;
            chbIsContractorSelf.Enabled = enabled;
            chkMakeSchetFactura.Enabled = enabled;
            chkIsEEC.Enabled = enabled;
            tbDirectorFIO.Enabled = enabled;
            tbBuhFIO.Enabled = enabled;
            tbDirectorDoc.Enabled = enabled;
            tbBuhDoc.Enabled = enabled;
            numDeferredPayment.Enabled = enabled;
            numDelivery.Enabled = enabled;
            textKizCode.Enabled = enabled;
            textTaxRegCert.Enabled = enabled;
            smartUrAddress.Enabled = enabled;
            textContractName.Enabled = enabled;

            mpsAPExport.Enabled = enabled;

            tbA_COD.Enabled = false;
            textBoxSbisCode.Enabled = false;
            // This removal is undone in SetControlsState, which adds the corporate licence tab
            // back when the contractor qualifies.
            tabControlMain.TabPages.Remove(tpCorporateLic);
            tabControlMain.TabPages.Remove(tabPage1);
            txtMcod.Enabled = enabled;
            labelKizTypeAcception.Visible = true;
            cbeKizTypeAcception.Visible = true;
            // Because this is forced on, the KIZ acceptance check in InitFormEdit, which runs
            // after SetControlsState, finds the combobox enabled and binds its list.
            cbeKizTypeAcception.Enabled = true;

            priceListExport.Enabled = enabled;

            ucMetaUser.Enabled = enabled;
            textKizHost.Enabled = enabled;
            textKizClientId.Enabled = enabled;
            textKizClientSecret.Enabled = enabled;
            textKizEfHost.Enabled = enabled;
            numericKizEfPort.Enabled = enabled;
            checkKizEfUse.Enabled = enabled;

            checkBoxEDMParticipantGardelia.Enabled = enabled;
        }

        // Инициализация формы на основании контролов формы редактирования.
        public override void InitForm(IDocumentsForm documentsForm, EEditMode editMode)
        {
            // DocumentForm is stored before the base call, so it is already set by the time the
            // base initialization runs.
            DocumentForm = documentsForm;
            base.InitForm(documentsForm, editMode);

            // documentsForm must also be an IDocumentsFormToMetaPluginAdapter, or this cast throws
            // InvalidCastException.
            IGridController masterGrid = ((IDocumentsFormToMetaPluginAdapter)documentsForm).MasterGrid;
            currentGroupId = ContractorSecurity.SelectedGroup(masterGrid);

            this.editMode = editMode;

            // The grid's selected row gives the contractor to load for EDIT and to copy for ADD;
            // INSERT only passes it on.
            var id = masterGrid.RowId(masterGrid.SelectedRow());
            var enabled = true;

            // INSERT creates a blank contractor with VAT on by default, puts it in the system
            // group selected in the grid, and checks the add right.
            if (editMode == EEditMode.INSERT)
            {
                editItem = new InternalCONTRACTOR(new CONTRACTOR());
                editItem.Contractor.USE_VAT = true;
                long iDSystemGroup;
                ContractorSystemGroup systemGroup = ContractorSecurity.SelectedSystemGroup(masterGrid, out iDSystemGroup);
                editItem.Groups = new ContractorSystemGroup[] { systemGroup };
                enabled = ContractorSecurity.CanAddContractor(masterGrid);
                
            }
            else if (editMode == EEditMode.EDIT)
            {
                editItem = new InternalCONTRACTOR(contractorBl.Load(id) as CONTRACTOR);
                enabled = ContractorSecurity.CanEditContractor(masterGrid, id);
            }
            else if (editMode == EEditMode.ADD)
            {
                editItem = new InternalCONTRACTOR(contractorBl.Load(id) as CONTRACTOR);
                editItem.Contractor.NAME = string.Empty;
                editItem.Contractor.A_COD = 0;
                editItem.Contractor.ID_CONTRACTOR = 0;
                editItem.Contractor.ID_CONTRACTOR_GLOBAL = Guid.NewGuid();
                editItem.Contractor.DATE_DELETED = DateTime.MinValue;
                editItem.Contractor.SBIS_CODE = string.Empty;
                editItem.Groups = ContractorSecurity.ContractorInSystemGroups(id);

                enabled = ContractorSecurity.CanCopyContractor(masterGrid, id);
                
            }

            // The SNO list is filled only on the first call, so initializing again does not
            // duplicate its entries.
            if (snoTypesComboBox.Items.Count == 0)
            {
                try
                {
                    foreach (SNO_TYPE sno in Enum.GetValues(typeof(SNO_TYPE)))
                    {
                        snoTypesComboBox.Items.Add(EnumDescriptionAttribute.GetEnumDescription(sno));
                    }
                    // The stored SNO code is matched by its description text; if no item matches,
                    // IndexOf returns -1 and the selection is cleared.
                    string enumDescription = EnumDescriptionAttribute.GetEnumDescription((SNO_TYPE)editItem.Contractor.SNO);
                    int index = snoTypesComboBox.Items.IndexOf(enumDescription);
                    snoTypesComboBox.SelectedIndex = index;
                }
                catch (ArgumentException ex)
                {
                    MessageBox.Show(ex.Message, "Ошибка при извлечении данных о типах СНО", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Exception(ex);
                }
            }

            InitFormEdit(editItem, id, enabled);
        }

        /// <summary> Инициализация формы контрагента для редактирования.
        ///  true - для редактирования. false - просмотр.</summary>
        public void InitFormEdit(CONTRACTOR contractor)
        {
            InternalCONTRACTOR editItem = new InternalCONTRACTOR(contractor);
            InitFormEdit(editItem, contractor.ID_CONTRACTOR, false);
        }

        public void InitFormEdit(CONTRACTOR contractor, bool isEnabled)
        {
            InternalCONTRACTOR editItem = new InternalCONTRACTOR(contractor);
            InitFormEdit(editItem, contractor.ID_CONTRACTOR, isEnabled);
        }

        /// <summary>
        /// Shared loader for every entry path. It copies the contractor's fields into the controls,
        /// shows or hides the module-specific and group-specific parts, fills the motivation rows,
        /// and applies the edit right last so that later enabling cannot overwrite it.
        /// </summary>
        private void InitFormEdit(InternalCONTRACTOR contractor, long idContractor, bool isEnabled)
        {
            this.editItem = contractor;
            chkFormWithoutPlugin = true;

            Text = "Контрагент: " + contractor.Contractor.NAME;

            chkMakeSchetFactura.Checked = editItem.Contractor.MAKE_SCHET_FACTURA;
            tbDirectorFIO.Text = editItem.Contractor.DIRECTOR_FIO;
            tbBuhFIO.Text = editItem.Contractor.BUH_FIO;
            tbDirectorDoc.Text = editItem.Contractor.DIRECTOR_DOC;
            tbBuhDoc.Text = editItem.Contractor.BUH_DOC;
            mpdscMatOtv.Guid = editItem.Contractor.ID_MOL;
            teContractorCode.Text = editItem.Contractor.CODE;
            chkUseVat.Checked = editItem.Contractor.USE_VAT;
            chkCheckContracts.Checked = editItem.Contractor.CHECK_CONTRACTS;
            // The "#0" format prints at least one digit with no group separators, for example 0
            // gives "0" and 12345 gives "12345".
            tbA_COD.Text = editItem.Contractor.A_COD.ToString("#0");
            tbLegalPersName.Text = editItem.Contractor.LEGAL_PERS;
            tbLegalPersShortName.Text = editItem.Contractor.LEGAL_PERS_SHORT;
            cbIsComittent.Checked = editItem.Contractor.IS_COMITTENT;
            textBoxSbisCode.Text = editItem.Contractor.SBIS_CODE;
            txtMcod.Text = editItem.Contractor.MCOD;
            textKizHost.Text = editItem.Contractor.KIZ_HOST;
            textKizClientId.Text = editItem.Contractor.KIZ_CLIENT_ID;
            textKizClientSecret.Text = editItem.Contractor.KIZ_CLIENT_SECRET;
            textKizEfHost.Text = editItem.Contractor.KIZ_EF_HOST;
            numericKizEfPort.Value = editItem.Contractor.KIZ_EF_PORT;
            checkKizEfUse.Checked = editItem.Contractor.KIZ_EF_USE;
            checkKizIsFl.Checked = editItem.Contractor.KIZ_IS_FL;
            checkBoxImportPacketsFromMDLP.Checked = editItem.Contractor.IMPORT_FROM_MDLP;

            foreach (DataRowItem userItem in editItem.Contractor.Users)
            {
                ucMetaUser.Items.Add(userItem);
            }

            listContractorGroup.Items.Clear();
            // In ADD mode the copy's id was reset to 0, so the group list is built from the source
            // contractor's id instead. editMode is the field set by InitForm, so the public
            // overloads use whatever value it already holds.
            InitListContractorGroup(editMode == EEditMode.ADD ? idContractor : editItem.Contractor.ID_CONTRACTOR);

            ManipulateWithXmlDetail(grPathImportExport, editItem.Contractor);
            ManipulateWithXmlDetail(grImportExport, editItem.Contractor.IMPORT_EXPORT);

            SmartManager.Load(this, editItem.Contractor);

            var b = (PRICING_PRICING_MODEL_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICING_MODEL_BL));

            var psImport = new ralraRex.Common.Params.ParamSet();
            var pricingModels = b.GetList(psImport);
            pricingModels.Insert(0, new PRICING_PRICING_MODEL());

            // The handler is attached only after the model id is set, so loading the stored value
            // does not raise it.
            mpsPricingModel.Id = editItem.Contractor.ID_PRICING_PRICING_MODEL;
            mpsPricingModel.ValueChanged += this.OnCurrentModelChanged;

            mpsUpdateInformAccessPoint.SetCode(editItem.Contractor.UPDATE_INFORM_ACCESS_POINT);
            mpsInvoiceAccessPoint.SetCode(editItem.Contractor.INVOICE_ACCESS_POINT);
            mpsAPExport.SetCode(editItem.Contractor.EXPORT_ACCESS_POINT);

            beInvoiceLoaderSettingsFile.Text = editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME;
            tbNamePrefix.Text = editItem.Contractor.NAME_PREFIX;
            tbNameSuffix.Text = editItem.Contractor.NAME_SUFFIX;
            lLicenseName.Text = editItem.LicenseOwner;
            textTaxRegCert.Text = editItem.Contractor.TAX_REG_CERT;
            textContractName.Text = editItem.Contractor.CONTRACT_NAME;

            #region Gardelia
            if (isGardelia)
            {
                textDocPrefix.Visible = true;
                label43.Visible = true;
                textDocPrefix.Text = editItem.Contractor.DOC_PREFIX;
                tabControlMain.TabPages.Remove(tabPageMotivation);
                // The EDM flag is set before its CheckStateChanged handler is attached, and the
                // INN and KPP handlers are also attached here, so loading these values raises none
                // of them.
                checkBoxEDMParticipantGardelia.Checked = contractor.Contractor.EDM_PARTICIPANT;
                checkBoxEDMParticipantGardelia.CheckStateChanged += checkBoxEDMParticipantGardelia_CheckStateChanged;
                txtINN.ValueChanged += new EventHandler(txtINNorKPP_ValueChanged);
                txtKPP.ValueChanged += new EventHandler(txtINNorKPP_ValueChanged);
            }
            #endregion
            #region Nortavel
            else
            {
                textDocPrefix.Visible = false;
                label43.Visible = false;
                textDocPrefix.Text = " ";// Очищаем префикс документа для Nortavel.

                // The Nortavel branch also loads the motivation percentage and the card bonus
                // settings, and Gardelia forms never show them.
                MotivationPercent.Value = editItem.Contractor.MOTIVATION_PERCENT;
                cbBonusRegCardMyHealth.Checked = editItem.Contractor.BONUS_MZ_ACTIVE;
                numBoxBonusRegCardMyHealth.Value = editItem.Contractor.BONUS_MZ;
            }
            #endregion

            // The list of digital invoice readers is loaded once per form; later initializations
            // reuse it.
            if (!mIsDigitalInvoiceReadersLoad)
            {
                acLoadDigitalInvoiceReaders();
                mIsDigitalInvoiceReadersLoad = true;
            }

            // An empty provider leaves the reader combobox on whatever it showed before.
            if (!String.IsNullOrEmpty(editItem.Contractor.IMPORT_PROVIDER))
            {
                cbeDigitalInvoiceReaderName.SelectedValue = editItem.Contractor.IMPORT_PROVIDER;
            }

            tbMedLic.Text = editItem.Contractor.MED_LIC;
            dtDataMedLic.Value = editItem.Contractor.MED_DATE;
            tbFarmLic.Text = editItem.Contractor.FARM_LIC;
            dtDateFarmLic.Value = editItem.Contractor.FARM_DATE;
            tb2Lic.Text = editItem.Contractor.LIC_2;
            dt2Lic.Value = editItem.Contractor.LIC2_DATE;
            tb3Lic.Text = editItem.Contractor.LIC_3;
            dt3Lic.Value = editItem.Contractor.LIC3_DATE;

            // The three internet-order lists are always fetched for the contractor, even when
            // their tabs stay hidden below.
            internetOrderEntityBl.List(
                contractor.Contractor.ID_CONTRACTOR,
                out internetOrderEmployeeList,
                out internetOrderDpList,
                out internetOrderAddressList);

            // The current group comes from currentGroupId, which InitForm sets. Load may return
            // null, and the null check then keeps the tabs hidden.
            var currentGroup = (CONTRACTOR_GROUP)groupBl.Load(currentGroupId);

            // The internet-order tabs and their grids appear only when the selected group's name
            // equals this exact literal.
            if (currentGroup != null && currentGroup.NAME == "Компании Лекстора")
            {
                tabControlMain.TabPages.Add(tpInternetOrderAddress);
                tabControlMain.TabPages.Add(tpInternetOrderDP);
                tabControlMain.TabPages.Add(tpInternetOrderEmployee);
                grdInternetOrderEmployee.DataSource = internetOrderEmployeeList;
                grdInternetOrderAddress.DataSource = internetOrderAddressList;
                grdInternetOrderDP.DataSource = internetOrderDpList;
            }
            else
            {
                tabControlMain.TabPages.Remove(tpInternetOrderAddress);
                tabControlMain.TabPages.Remove(tpInternetOrderDP);
                tabControlMain.TabPages.Remove(tpInternetOrderEmployee);
            }

            chkIsFilial.Checked = editItem.Contractor.IS_FILIAL;
            chkIsEEC.Checked = editItem.Contractor.IS_MEMBER_OF_THE_EEC;

            EnableCRCValidCheckBox.Checked = editItem.Contractor.CHECK_CRC;

            // The parent handler is detached while the stored parent is set, so loading does not
            // trigger it. An empty parent global Guid counts as no parent and gives id 0.
            mpdscParent.ValueChanged -= new EventHandler(mpdscParent_ValueChanged);
            if (editItem.Contractor.ID_CONTRACTOR_PARENT_GLOBAL != Guid.Empty)
                mpdscParent.Id = editItem.Contractor.ID_CONTRACTOR_PARENT;
            else
                mpdscParent.Id = 0;
            mpdscParent.ValueChanged += new EventHandler(mpdscParent_ValueChanged);

            chbIsWholesaleMarkupOnly.Checked = contractor.Contractor.IS_WHOLESALE_MARKUP_ONLY;
            
            // A null begin date leaves the picker on its current value rather than clearing it.
            if (contractor.Contractor.MED_BEGIN_DATE != null)
                dtpMedBeginDate.Value = (DateTime)contractor.Contractor.MED_BEGIN_DATE;

            if (contractor.Contractor.FARM_BEGIN_DATE != null)
                dtpFarmBeginDate.Value = (DateTime)contractor.Contractor.FARM_BEGIN_DATE;

            replNetwork.SetGuid(editItem.Contractor.ID_REPLICATION_NETWORK);
            // Replication network editing is enabled here only on the centre node and shown only
            // when replication networks are in use; SetControlsState then also ties the enabled
            // state to the edit right.
            labelNetwork.Enabled = replNetwork.Enabled = ReplicationInfo.IsReplConfigSelfIsCenter();
            labelNetwork.Visible = replNetwork.Visible = ReplicationInfo.IsUseReplicationNetwork();

            ContractorMotivationInitialization(contractor);

            ralraRexNumericBoxEquairingProcent.Value = contractor.Contractor.EQUAIRING_PROCENT;
            ralraRexNumericBoxEncashmentProcent.Value = contractor.Contractor.ENCASHMENT_PROCENT;

            numDeferredPayment.Value = contractor.Contractor.DAYS_OF_DEFERRED_PAYMENT;
            numDelivery.Value = contractor.Contractor.DAYS_OF_DELIVERY;

            // The edit right is applied after all values are loaded, so the KIZ acceptance check
            // and the assignments that follow see the final enabled state.
            SetControlsState(isEnabled);

            // Инициализация комбобокса по типу приемки КИЗ.
            // Если информации о типе приемки нет, не выбирается ни один из типов.
            if (cbeKizTypeAcception.Enabled)
            {
                // The list positions match the stored codes, so a stored code of 0 selects
                // position 0 and a code of 1 selects position 1.
                cbeKizTypeAcception.DataSource = new List<AcceptionType>()
                {
                    new AcceptionType(0, "Прямой"),
                    new AcceptionType(1, "Обратный"),
                };
                
                // A null acceptance type becomes -1, which leaves nothing selected.
                cbeKizTypeAcception.SelectedIndex = contractor.Contractor.KIZ_ACCEPTION_TYPE ?? -1;
            }

            // Признак доверенного поставщика
            checkTrustedSupplier.Checked = contractor.Contractor.TRUSTED_SUPPLIER;

            // СЗ
            textBoxZdrToken.Text = contractor.Contractor.ZDR_TOKEN;
            textBoxZdrRegionCode.Text = contractor.Contractor.ZDR_REGION_CODE;
            textBoxZdrAptCode.Text = contractor.Contractor.ZDR_APT_CODE;

            // EDM
            edmOperatorComboBox.SelectedIndex = contractor.Contractor.EDM_OPERATOR_TYPE;
            // DateTime.MinValue is treated as no start date, and the picker then shows today.
            edmStartDateTimePicker.Value = contractor.Contractor.EDM_START_DATE == DateTime.MinValue ? DateTime.Today : contractor.Contractor.EDM_START_DATE;
            edmExternalIdTextBox.Text = contractor.Contractor.EDM_EXTERNAL_ID;
            edmBoxIdTextBox.Text = contractor.Contractor.EDM_BOX_ID;
            edmDepartmentIdTextBox.Text = contractor.Contractor.EDM_DEPARTMENT_ID;
            checkBoxComplaint.Checked = contractor.Contractor.NO_AUTOCOMPLAINT;
            checkBoxIsHub.Checked = contractor.Contractor.IS_HUB;
            textBoxRelationName2CO.Text = contractor.Contractor.RELATION_NAME_2_CO;
        }

        /// <summary>
        /// Builds the motivation rows from the contractor's stored bonuses and fills the bonus
        /// option comboboxes.
        /// </summary>
        private void ContractorMotivationInitialization(InternalCONTRACTOR contractor)
        {
            // The BONUSES attribute is deserialized into contractorBonuses, which drives the row
            // loop below.
            contractorBonuses = CONTRACTOR_ATTRIBUTES.DeserializeObject(contractor.Contractor.BONUSES);

            int index = 0;
            flowLayoutPanelMotivation.Controls.Clear();
            // The do-while always makes at least one row. With 2 bonuses, index 0 builds row 0 and
            // loads bonus 0; index 1 builds row 1 and loads bonus 1; then 2 < 2 ends the loop.
            // With 0 bonuses, one empty row 0 is made.
            do
            {
                ContractorMotivationUC contractorMotivationUC = new ContractorMotivationUC(index);

                if (++index <= contractorBonuses.BONUSES.Count)
                {
                    CONTRACTOR_BONUS contractorBonus = contractorBonuses.BONUSES[index - 1];
                    contractorMotivationUC.Object2Control(contractorBonus);
                }

                contractorMotivationUC.AddControlEvent += new EventHandler(contractorMotivationUC_AddControlEvent);
                contractorMotivationUC.DeleteControlEvent += new EventHandler(contractorMotivationUC_DeleteControlEvent);
                flowLayoutPanelMotivation.Controls.Add(contractorMotivationUC);
                // Each row is widened to the panel width minus the panel's left and right margins
                // so that it fills the flow layout.
                contractorMotivationUC.Width = flowLayoutPanelMotivation.Width -
                    flowLayoutPanelMotivation.Margin.Left - flowLayoutPanelMotivation.Margin.Right;
            } while (index < contractorBonuses.BONUSES.Count);

            Array marginTypes = Enum.GetValues(typeof(CONTRACTOR_BONUS.EMarginType));
            string dMargin = EnumDescription.EnumToString(
                typeof(CONTRACTOR_BONUS.EMarginType),
                Enum.GetName(typeof(CONTRACTOR_BONUS.EMarginType), CONTRACTOR_BONUS.EMarginType.EMargin));
            // Items are appended in enum declaration order, and the combobox is not cleared first.
            foreach (object mtype in marginTypes)
            {
                string strMarginType = EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.EMarginType), mtype);
                comboBoxBonusDefaultVariant.Items.Add(strMarginType);
            }

            // The EMargin description is moved from wherever it landed to the second position
            // (index 1). If the description is not found, the order stays as added.
            int index1 = comboBoxBonusDefaultVariant.Items.IndexOf(dMargin);
            if (index1 >= 0)
            {
                comboBoxBonusDefaultVariant.Items.RemoveAt(index1);
                comboBoxBonusDefaultVariant.Items.Insert(1, dMargin);
            }
            // The stored margin code is shown by setting its description as the combobox text.
            comboBoxBonusDefaultVariant.Text =
                EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.EMarginType), Enum.GetName(typeof(CONTRACTOR_BONUS.EMarginType), contractor.Contractor.MARGIN_CODE));

            marginTypes = Enum.GetValues(typeof(CONTRACTOR_BONUS.ESkipProfitCheckType));
            foreach (object mtype in marginTypes)
            {
                string strMarginType = EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.ESkipProfitCheckType), mtype);
                comboBoxSkipProfitCheckType.Items.Add(strMarginType);
            }
            comboBoxSkipProfitCheckType.Text =
                EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.ESkipProfitCheckType), Enum.GetName(typeof(CONTRACTOR_BONUS.ESkipProfitCheckType), contractor.Contractor.SKIP_PROFIT_CHECK_TYPE));
            nbPeriodReglBuildInternetOrder.Value = contractor.Contractor.PERIOD_REGL_BUILD_INTERNET_ORDER;
            nbSumPenaltyInternetOrder.Value = contractor.Contractor.SUM_PENALTY_INTERNET_ORDER;
            nbSumPremiumInternetOrder.Value = contractor.Contractor.SUM_PREMIUM_INTERNET_ORDER;
            cbMotivationActiveInternetOrder.Checked = contractor.Contractor.MOTIVATION_ACTIVE_INTERNET_ORDER;
            marginTypes = Enum.GetValues(typeof(CONTRACTOR_BONUS.EBonusUnitAddSaleInternetOrder));
            foreach (object mtype in marginTypes)
            {
                string strMarginType = EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.EBonusUnitAddSaleInternetOrder), mtype);
                comboBoxBonusUnitAddSaleInternetOrder.Items.Add(strMarginType);
            }
            comboBoxBonusUnitAddSaleInternetOrder.Text =
                EnumDescription.EnumToString(typeof(CONTRACTOR_BONUS.EBonusUnitAddSaleInternetOrder), Enum.GetName(typeof(CONTRACTOR_BONUS.EBonusUnitAddSaleInternetOrder), contractor.Contractor.BONUS_UNIT_ADD_SALE_INTERNET_ORDER));
            nbBonusAddSaleInternetOrder.Value = contractor.Contractor.BONUS_ADD_SALE_INTERNET_ORDER;
            cbMotivationActiveAddSaleInternetOrder.Checked = contractor.Contractor.MOTIVATION_ACTIVE_ADD_SALE_INTERNET_ORDER;
            // These calls set up the internet-order motivation controls from the same stored flags
            // that were just put into the checkboxes.
            SetMotivationActiveInternetOrder(contractor.Contractor.MOTIVATION_ACTIVE_INTERNET_ORDER);
            SetMotivationActiveAddSaleInternetOrder(contractor.Contractor.MOTIVATION_ACTIVE_ADD_SALE_INTERNET_ORDER);
        }

        /// <summary>
        /// A new row takes the current row count as its number, so with 3 rows it is numbered 3.
        /// Only the delete event is subscribed for these added rows.
        /// </summary>
        private void contractorMotivationUC_AddControlEvent(object sender, EventArgs e)
        {
            ContractorMotivationUC contractorMotivationUC = new ContractorMotivationUC(flowLayoutPanelMotivation.Controls.Count);
            contractorMotivationUC.DeleteControlEvent += new EventHandler(contractorMotivationUC_DeleteControlEvent);
            flowLayoutPanelMotivation.Controls.Add(contractorMotivationUC);
            contractorMotivationUC.Width = flowLayoutPanelMotivation.Width -
                flowLayoutPanelMotivation.Margin.Left - flowLayoutPanelMotivation.Margin.Right;
        }

        private void contractorMotivationUC_DeleteControlEvent(object sender, EventArgs e)
        {
            ContractorMotivationUC contractorMotivationUC = (ContractorMotivationUC)sender;
            // Every row after the deleted one is renumbered one lower before the removal. With
            // rows 0, 1 and 2, deleting row 1 starts at index 2 and gives that row header 1.
            int index = flowLayoutPanelMotivation.Controls.IndexOf(contractorMotivationUC) + 1;

            for (int i = index; i < flowLayoutPanelMotivation.Controls.Count; ++i)
            {
                ContractorMotivationUC control = flowLayoutPanelMotivation.Controls[i] as ContractorMotivationUC;
                control.UpdateHeader(i - 1);
            }

            // The handler is detached before the row leaves the panel.
            contractorMotivationUC.DeleteControlEvent -= new EventHandler(contractorMotivationUC_DeleteControlEvent);
            flowLayoutPanelMotivation.Controls.Remove(contractorMotivationUC);
        }

        private void SetControlsState(bool isEnabled)
        {
            // Every field is first set by the edit right through the common switch, then the fields
            // below are narrowed further; calling EnabledControls after this would undo these
            // restrictions.
            EnabledControls(isEnabled);

            // isClient and editClient decide the narrower rules below: the short name is locked
            // for the contractor that represents the owner itself, and corporate fields need a
            // corporate licence plus a client contractor.
            bool isClient = editItem.IsClient();
            bool editClient = ContractorSecurity.IdContractorSelf() == editItem.Contractor.ID_CONTRACTOR;

            bool isCorp = LicenseChecker.License.Corporate ? isClient : false;

            txtName.Enabled = isEnabled && !editClient;
            txtFullName.Enabled = isEnabled;

            // This adds back the corporate licence tab that EnabledControls removed, but only for
            // corporate clients.
            if (isCorp)
                tabControlMain.TabPages.Add(tpCorporateLic);

            // The name prefix and suffix are editable only for corporate clients and only when
            // editing is allowed.
            bool enable = isCorp ? isEnabled : false;
            tbNamePrefix.Enabled = enable;
            tbNameSuffix.Enabled = enable;

            txtAdress.Enabled = isEnabled;
            smartUrAddress.Enabled = isEnabled;

            txtPhone.Enabled = isEnabled;
            txtEMail.Enabled = isEnabled;

            numDeferredPayment.Enabled = isEnabled;
            numDelivery.Enabled = isEnabled;

            tbMedLic.Enabled = isEnabled;
            dtDataMedLic.Enabled = isEnabled;
            tbFarmLic.Enabled = isEnabled;
            dtDateFarmLic.Enabled = isEnabled;
            tb2Lic.Enabled = isEnabled;
            dt2Lic.Enabled = isEnabled;
            tb3Lic.Enabled = isEnabled;
            dt3Lic.Enabled = isEnabled;

            // This overrides the assignment in InitFormEdit: the network is editable only on the
            // centre node and only when editing is allowed.
            labelNetwork.Enabled = replNetwork.Enabled = ReplicationInfo.IsReplConfigSelfIsCenter() ? isEnabled : false;
        }
    }
}
