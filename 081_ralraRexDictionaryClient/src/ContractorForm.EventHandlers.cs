/*
 * Copies control values into editItem.Contractor as the user edits them, and enables or disables
 * related controls to match. The import-provider combo, the settings-file button edit and the
 * setup button work as one group. Choosing a different provider clears the stored loader settings
 * file, and the file controls are enabled only when that provider needs one. bRefresh detaches the
 * combo handler while it reloads the provider list. Internet-order employees, addresses and
 * discount programs are created or edited through InternetOrderController, and buttons, grid
 * context menus and the Insert key all call the same add and remove methods. The EDM participant
 * checkbox can be checked only while INN and KPP are filled, and clearing either field unchecks
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.Export;
using DevExpress.XtraEditors;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.GenericInvoiceLoader;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.InternetOrder.Client;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Presentations;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Enums;

namespace ralraRex.Dictionary.Client
{
    public partial class ContractorForm : DialogBase
    {
        /// <summary>
        /// Pairs a reader key with its display name. ToString returns the name, so a list control
        /// that shows items by ToString displays the name rather than the key.
        /// </summary>
        private class DI_Reader
        {
            private string key = String.Empty;
            private string name = String.Empty;

            public DI_Reader(string pKey, string pName)
            {
                key = pKey;
                name = pName;
            }
            public string KEY
            {
                get { return key; }
                set { key = value; }
            }
            public string NAME
            {
                get { return name; }
                set { name = value; }
            }
            public override string ToString()
            {
                return name;
            }
        }

        /// <summary>
        /// Pairs an acceptance-type id with a display name that ToString returns. The two constants
        /// hold the display texts for the forward and backward types.
        /// </summary>
        private class AcceptionType
        {
            public const string Forward = "Прямой";
            public const string Backward = "Обратный";
            private string _name = String.Empty;

            public AcceptionType(int id, string name)
            {
                ID = id;
                _name = name;
            }

            public int ID { get; set; }

            public string NAME { get { return _name; } set { _name = value; } }

            public override string ToString()
            {
                return _name;
            }
        }

        /// <summary>
        /// Выбор типа загружаемых DI
        /// </summary>
        private void cbeDigitalInvoiceReaderName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler does nothing until mIsDigitalInvoiceReadersLoad is set. bRefresh sets it
            // only after the list is reloaded, so filling the combo does not rewrite the
            // contractor's provider or clear its settings file.
            if (this.mIsDigitalInvoiceReadersLoad)
            {
                string last = this.cbeDigitalInvoiceReaderName.SelectedValue == null ? String.Empty :
                    this.cbeDigitalInvoiceReaderName.SelectedValue.ToString();

                // The comparison runs before IMPORT_PROVIDER is overwritten, so it tells whether
                // the choice really changed. For example, with provider "A" stored, picking "A"
                // again keeps the settings file, but picking "B" clears it. An empty selection
                // compared with a null provider also counts as a change.
                bool previuesTypeIsGendDI = !(last == this.editItem.Contractor.IMPORT_PROVIDER);

                // An empty selection is stored as null rather than as an empty string.
                this.editItem.Contractor.IMPORT_PROVIDER = String.IsNullOrEmpty(last) ? null : last;
                // The file edit and the setup button are enabled together, only when
                // IsSettingsFileRequired reports that the chosen provider needs a settings file.
                bool isRequired = InvoiceLoaderSettingsEditor.IsSettingsFileRequired(this.editItem.Contractor.IMPORT_PROVIDER);
                this.beInvoiceLoaderSettingsFile.Enabled = isRequired;
                this.bInvoiceLoaderSetup.Enabled = isRequired;

                if (previuesTypeIsGendDI)
                {
                    this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME = String.Empty;
                }


                // The text box is refreshed in every case, so after a provider change it shows the
                // cleared value.
                this.beInvoiceLoaderSettingsFile.Text = this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME;
            }
        }        
        #region реквизиты
        /// <summary>
        /// выбор пути получения или передачи файла
        /// </summary>
        private void selectPath_ButtonClick(object o, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The event comes from the inner editor, so the SmartSelect is looked up as its
            // parent. Any other parent ends the method.
            ralraRex.Controls.SmartSelect smart = ((Control)o).Parent as ralraRex.Controls.SmartSelect;

            if ((object)smart == null)
            {
                return;
            }

            String tag = smart.Tag as string;

            if (tag == null)
            {
                return;
            }

            // The tag is expected to start with "PATH" or "FILE", followed by fields split by ';'.
            // The second field is a label used in the dialog title, as in "PATH;incoming".
            string pref = tag.Substring(0, 4);

            if (pref != "PATH" && pref != "FILE")
            {
                return;
            }

            String[] param = tag.Split(new char[] { ';' });

            if (pref == "PATH")
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.Description = "Выберите каталог " + param[1] + ".";
                dlg.ShowNewFolderButton = false;
                // The folder dialog opens at the current value. SelectedPath is written back only
                // when the user confirms.
                dlg.SelectedPath = smart.Value;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    smart.Value = dlg.SelectedPath;
                }
            }
            else
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Multiselect = false;
                dlg.Title = "Выбор файла " + param[1] + ".";

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Only the part after the last backslash is kept. For example,
                    // "C:\\in\\orders.xml" is stored as "orders.xml".
                    smart.Value = dlg.FileName.Substring(dlg.FileName.LastIndexOf("\\") + 1);
                }
            }
        }

        /// <summary>
        /// Метод установки значений реквизитов
        /// </summary>
        private void ManipulateWithXmlDetail(Control ctrl, object entity, bool set = false)
        {
            // Walks only the direct children of ctrl. For each SmartSelect it matches a public
            // property of entity by exact, case-sensitive name. The name comes from the first ';'
            // field of the tag, or from DataMember when there is no tag.
            foreach (Control c in ctrl.Controls)
            {
                if (c is SmartSelect)
                {
                    SmartSelect smart = (SmartSelect)c;

                    string name = string.Empty;

                    string tag = smart.Tag as string;

                    if (!String.IsNullOrEmpty(tag))
                    {
                        name = tag.Split(new char[] { ';' }).First();
                    }
                    else if (!string.IsNullOrEmpty(smart.DataMember))
                    { 
                        name = smart.DataMember;
                    }

                    if (!string.IsNullOrEmpty(name))
                    {
                        PropertyInfo first = entity.GetType().
                            GetProperties().
                            FirstOrDefault(w => string.Compare(w.Name, name) == 0);

                        if (first != null)
                        {
                            // In set mode a control whose value already equals the property is
                            // skipped with continue. After the first property is actually written,
                            // the loop breaks and no further controls are handled in that pass.
                            if (set)
                            {
                                String val = first.GetValue(entity, null) as String;

                                if (String.Compare(val, smart.Value) == 0)
                                {
                                    continue;
                                }

                                first.SetValue(entity, smart.Value, null);
                                break;
                            }
                            else
                            {
                                // In read mode the property value is copied into the control as a
                                // string. A property of another type gives null.
                                smart.Value = first.GetValue(entity, null) as String;
                            }
                        }
                    }
                }
            }
        }

        private void OnCurrentModelChanged(object sender, EventArgs e)
        {
            // Keeps the contractor's pricing model id in step with the selected model on each
            // change.
            editItem.Contractor.ID_PRICING_PRICING_MODEL = mpsPricingModel.Id;
        }

        /// <summary>
        /// выбор файла настроек загрузчика эл. накладных
        /// </summary>
        private void beInvoiceLoaderSettingsFile_ButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Xml файлы|*.xml";

                // The dialog starts in the folder of the current settings file only when that file
                // still exists on disk.
                if (File.Exists(this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME);
                }

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // For GENERIC_LOADER the chosen file must load as a BaseMapper. If loading
                    // returns null, a warning is logged and the previous file name stays. Other
                    // providers accept any chosen file.
                    if (this.editItem.Contractor.IMPORT_PROVIDER == "GENERIC_LOADER")
                    {
                        //Проверяем, правильный ли файл был выбран
                        BaseMapper bm = BaseMapper.Load(dialog.FileName);

                        if (bm != null)
                        {
                            this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME = dialog.FileName;
                            this.beInvoiceLoaderSettingsFile.Text = this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME;
                        }
                        else
                        {
                            ralraRex.Common.Logger.Warning("Выбранный файл не является файлом настройки загрузчика эл. накладных");
                        }
                    }
                    else
                    {
                        this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME = dialog.FileName;
                        this.beInvoiceLoaderSettingsFile.Text = this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME;
                    }
                }
            }
        }
        /// <summary>
        /// запуск визарда настроек загрузчика эл. накладных
        /// </summary>
        private void bInvoiceLoaderSetup_Click(object sender, EventArgs e)
        {
            // GetForm returns null for a provider with no setup form, and then the click does
            // nothing.
            IXmlMapperForm ploadForm = InvoiceLoaderSettingsEditor.GetForm(this.editItem.Contractor.IMPORT_PROVIDER);

            if (ploadForm != null)
            {
                // The wizard starts from the text box value rather than from the entity. Its
                // resulting TemplateFile is written to both only when the wizard returns OK.
                string templFile = this.beInvoiceLoaderSettingsFile.Text;
                ploadForm.InitializeForm(templFile);

                if (ploadForm.ShowForm() == DialogResult.OK)
                {
                    this.beInvoiceLoaderSettingsFile.Text = ploadForm.TemplateFile;
                    this.editItem.Contractor.INVOICE_LOADER_SETTINGS_FILE_NAME = ploadForm.TemplateFile;
                }
            }
        }

        /// <summary>
        /// Обработка нажатия кнопки Space или Enter, при установленном фокусе ввода на поле Шаблон загрузки
        /// </summary>
        private void beInvoiceLoaderSettingsFile_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain Enter or Space opens the file
            // dialog. Shift+Enter, for example, does not.
            if (e.KeyData == Keys.Enter || e.KeyData == Keys.Space)
            {
                this.beInvoiceLoaderSettingsFile_ButtonClick(sender, e);   
            }
        }

        /// <summary>
        /// обновление списка поставщиков загружаемых ЭДО
        /// </summary>
        private void bRefresh_Click(object sender, EventArgs e)
        {
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            //удаление файла с настройками ЭДО, чтобы обновить информацию о ней
            string rfName = Utils.AppDir("DigitalInvoiceReaderRef.xml");

            if (System.IO.File.Exists(rfName))
            {
                System.IO.File.Delete(rfName);
            }

            // The handler is detached while the combo is refilled and its value restored.
            // Otherwise rebinding could treat the restored value as a new choice and clear the
            // settings file.
            this.cbeDigitalInvoiceReaderName.SelectedIndexChanged -= new EventHandler(this.cbeDigitalInvoiceReaderName_SelectedIndexChanged);
            this.acLoadDigitalInvoiceReaders();
            this.cbeDigitalInvoiceReaderName.SelectedValue = this.editItem.Contractor.IMPORT_PROVIDER;
            // The flag is set only after the list is loaded, which lets later user selections be
            // handled.
            this.mIsDigitalInvoiceReadersLoad = true;
            this.cbeDigitalInvoiceReaderName.SelectedIndexChanged += new EventHandler(this.cbeDigitalInvoiceReaderName_SelectedIndexChanged);
            this.Cursor = oldCursor;

        }

        private void chkMakeSchetFactura_CheckedChanged(object sender, EventArgs e)
        {
            // Each of these small handlers writes its control's current value straight to the
            // matching Contractor field on every change, with no validation.
            editItem.Contractor.MAKE_SCHET_FACTURA = this.chkMakeSchetFactura.Checked;
        }
        #endregion

        private void tbDirectorFIO_TextChanged(object sender, EventArgs e)
        {
            editItem.Contractor.DIRECTOR_FIO = tbDirectorFIO.Text;
        }

        private void tbBuhFIO_TextChanged(object sender, EventArgs e)
        {
            editItem.Contractor.BUH_FIO = tbBuhFIO.Text;
        }

        private void mpdscMatOtv_ValueChanged(object sender, EventArgs e)
        {
            editItem.Contractor.ID_MOL = mpdscMatOtv.Guid;
        }

        private void chkCheckContracts_CheckedChanged(object sender, EventArgs e)
        {
            editItem.Contractor.CHECK_CONTRACTS = chkCheckContracts.Checked;
        }

        private void chkUseVat_CheckedChanged(object sender, EventArgs e)
        {
            editItem.Contractor.USE_VAT = chkUseVat.Checked;
        }

        private void tbNamePrefix_TextChanged(object sender, EventArgs e)
        {
            editItem.Contractor.NAME_PREFIX = tbNamePrefix.Text;
        }

        private void tbNameSuffix_TextChanged(object sender, EventArgs e)
        {
            editItem.Contractor.NAME_SUFFIX = tbNameSuffix.Text;
        }

        private void textTaxRegCert_TextChanged(object sender, EventArgs e)
        {
            editItem.Contractor.TAX_REG_CERT = textTaxRegCert.Text;
        }

        private void textContractName_TextChanged(object sender, EventArgs e)
        {
            editItem.Contractor.CONTRACT_NAME = textContractName.Text;
        }

        #region Интернет заказ


        private void btnAddEmployee_Click(object sender, EventArgs e)
        {
            // The new employee is tied to the current contractor id. A null result means nothing
            // was created, and the list is left unchanged.
            var employee = InternetOrderController.AddEmployee(editItem.Contractor.ID_CONTRACTOR);
            if (employee != null)
            {
                internetOrderEmployeeList.Add(employee);
                grdInternetOrderEmployee.RefreshData();
            }
        }

        private void btnEditEmployee_Click(object sender, EventArgs e)
        {
            // The pattern match skips the edit when the grid has no current row or the row is of
            // another type.
            if (grdInternetOrderEmployee.BindingSource.Current is INTERNET_ORDER_EMPLOYEE employee)
            {
                InternetOrderController.EditEmployee(employee);
                grdInternetOrderEmployee.RefreshData();
            }
        }

        private void btnRemoveEmployee_Click(object sender, EventArgs e)
        {
            if (grdInternetOrderEmployee.BindingSource.Current is INTERNET_ORDER_EMPLOYEE employee)
            {
                // With YesNoCancel, only Yes removes the row. No and Cancel both leave it.
                if (MessageBox.Show("Действительно хотите удалить сотрудника?", "Вопрос", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    internetOrderEmployeeList.Remove(employee);
                    grdInternetOrderEmployee.RefreshData();
                }
            }
        }

        private void btnAddAddress_Click(object sender, EventArgs e)
        {
            // Unlike employees, an address is created without the contractor id.
            var address = InternetOrderController.AddAddress();
            if (address != null)
            {
                internetOrderAddressList.Add(address);
                grdInternetOrderAddress.RefreshData();
            }
        }

        private void btnEditAddress_Click(object sender, EventArgs e)
        {
            if (grdInternetOrderAddress.BindingSource.Current is INTERNET_ORDER_ADDRESS address)
            {
                InternetOrderController.EditAddress(address);
                grdInternetOrderAddress.RefreshData();
            }
        }

        private void btnRemoveAddress_Click(object sender, EventArgs e)
        {
            if (grdInternetOrderAddress.BindingSource.Current is INTERNET_ORDER_ADDRESS address)
            {
                if (MessageBox.Show("Действительно хотите удалить адрес доставки?", "Вопрос", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    internetOrderAddressList.Remove(address);
                    grdInternetOrderAddress.RefreshData();
                }
            }
        }



        private void btnAddDP_Click(object sender, EventArgs e)
        {
            var dp = InternetOrderController.AddDp();
            if (dp != null)
            {
                // A program whose ID_DISCOUNT2_PROGRAM_GLOBAL is already in the list is rejected
                // with a message. For example, adding global id 7 twice leaves a single row with
                // id 7.
                foreach (var item in internetOrderDpList)
                {
                    if (item.ID_DISCOUNT2_PROGRAM_GLOBAL == dp.ID_DISCOUNT2_PROGRAM_GLOBAL)
                    {
                        MessageBox.Show("Выбранная программа дисконтирования уже добалена", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                internetOrderDpList.Add(dp);
                grdInternetOrderDP.RefreshData();
            }
        }

        private void btnRemoveDP_Click(object sender, EventArgs e)
        {
            if (grdInternetOrderDP.BindingSource.Current is INTERNET_ORDER_DP dp)
            {
                if (MessageBox.Show("Действительно хотите удалить применяемую программу дисконтирования?", "Вопрос", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    internetOrderDpList.Remove(dp);
                    grdInternetOrderDP.RefreshData();
                }
            }
        }

        /// <summary>
        /// Context-menu actions reuse the button handlers. Those handlers ignore sender and e, so
        /// passing null is fine.
        /// </summary>
        private void grdInternetOrderEmployee_ContextMenuAddRow()
        {
            btnAddEmployee_Click(null, null);
        }

        private void grdInternetOrderEmployee_ContextMenuDelRow()
        {
            btnRemoveEmployee_Click(null, null);
        }

        private void grdInternetOrderDP_ContextMenuAddRow()
        {
            btnAddDP_Click(null, null);
        }

        private void grdInternetOrderDP_ContextMenuDelRow()
        {
            btnRemoveDP_Click(null, null);
        }

        private void grdInternetOrderAddress_ContextMenuAddRow()
        {
            btnAddAddress_Click(null, null);
        }

        private void grdInternetOrderAddress_ContextMenuDelRow()
        {
            btnRemoveAddress_Click(null, null);
        }

        /// <summary>
        /// кнопка Insert добавляет строку в грид выбранной вкладки (Эл. заказ).
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Insert adds a row on whichever of the three internet-order tabs is selected. True is
            // returned for Insert on any tab, so the key never reaches the focused control.
            if (keyData == Keys.Insert)
            {
                if (tabControlMain.SelectedTab == tpInternetOrderEmployee)
                {
                    btnAddEmployee_Click(null, null);
                }
                else if (tabControlMain.SelectedTab == tpInternetOrderDP)
                {
                    btnAddDP_Click(null, null);
                }
                else if (tabControlMain.SelectedTab == tpInternetOrderAddress)
                {
                    btnAddAddress_Click(null, null);
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Фирма
        private void tbDirectorDoc_TextChanged(object sender, EventArgs e)
        {
            editItem.Contractor.DIRECTOR_DOC = tbDirectorDoc.Text;
        }

        private void tbBuhDoc_TextChanged(object sender, EventArgs e)
        {
            editItem.Contractor.BUH_DOC = tbBuhDoc.Text;
        }


        private void chkIsFilial_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment stores IS_FILIAL and enables the filial name field from the
            // same checkbox value.
            txtFilialName.Enabled = editItem.Contractor.IS_FILIAL = chkIsFilial.Checked;
        }
        #endregion

        private void EnableCRCValidCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            editItem.Contractor.CHECK_CRC = EnableCRCValidCheckBox.Checked;
        }

        private void mpdscParent_BeforePluginShow(object sender, CancelEventArgs e)
        {
            // The ids returned by GetIllegalContractorForPaternity for this contractor are
            // excluded from the parent picker.
            var decendants = this.contractorBl.GetIllegalContractorForPaternity(this.editItem.Contractor.ID_CONTRACTOR);

            if (decendants.Count > 0)
            {
                // For ids 5 and 9 the filter becomes "C.ID_CONTRACTOR not in (5,9)". An empty list
                // leaves @ADV_FILTER untouched, so no empty "in ()" is built.
                var filter = string.Format("C.ID_CONTRACTOR not in ({0})", string.Join(",", decendants));
                var plugin = (MetaPluginDictionarySelectControl)sender;
                plugin.PluginForm.Grid(0).SetParameterValue("@ADV_FILTER", filter);
            }
        }

        private void mpdscParent_ValueChanged(object sender, EventArgs e)
        {
            var plugin = (MetaPluginDictionarySelectControl)sender;
            // Both the global guid and the local id of the chosen parent are stored, so the two
            // stay consistent.
            this.editItem.Contractor.ID_CONTRACTOR_PARENT_GLOBAL = plugin.Guid;
            this.editItem.Contractor.ID_CONTRACTOR_PARENT = plugin.Id;
        }

        private void snoTypesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The combo holds enum description texts, and they are parsed back to SNO_TYPE. If
                // the text matches no value, an ArgumentException is shown and logged, and SNO
                // keeps its previous value.
                var selectedSno = (SNO_TYPE)ralraRex.MetaData.EnumDescriptionAttribute.Parse(typeof(SNO_TYPE), this.snoTypesComboBox.SelectedItem.ToString());
                this.editItem.Contractor.SNO = (int)selectedSno;
            }
            catch (System.ArgumentException argumentException)
            {
                MessageBox.Show(argumentException.Message, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ralraRex.MetaData.Core.Logger.Exception(argumentException);
            }
        }

        private void edmOperatorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 turns off every EDM field. Any other index enables the start date and
            // external id. The box id is enabled only for index 1 and the department id only for
            // index 2, so index 2 enables start, external and department but not box.
            this.edmStartDateTimePicker.Enabled = this.edmOperatorComboBox.SelectedIndex != 0;
            this.edmExternalIdTextBox.Enabled = this.edmOperatorComboBox.SelectedIndex != 0;
            this.edmBoxIdTextBox.Enabled = this.edmOperatorComboBox.SelectedIndex == 1;
            this.edmDepartmentIdTextBox.Enabled = this.edmOperatorComboBox.SelectedIndex == 2;
        }

        /// <summary>
        /// Enables or disables the three plan-building motivation fields as a group.
        /// </summary>
        private void SetMotivationActiveInternetOrder(bool active)
        {
            this.nbPeriodReglBuildInternetOrder.Enabled = active;
            this.nbSumPenaltyInternetOrder.Enabled = active;
            this.nbSumPremiumInternetOrder.Enabled = active;
        }

        private void SetMotivationActiveAddSaleInternetOrder(bool active)
        {
            this.comboBoxBonusUnitAddSaleInternetOrder.Enabled = active;
            this.nbBonusAddSaleInternetOrder.Enabled = active;
        }

        private void cbMotivationActiveInternetOrder_CheckedChanged(object sender, EventArgs e)
        {
            // The controls follow the checkbox on each change. They are enabled only while it is
            // checked.
            this.SetMotivationActiveInternetOrder(this.cbMotivationActiveInternetOrder.Checked);
        }

        private void cbMotivationActiveAddSaleInternetOrder_CheckedChanged(object sender, EventArgs e)
        {
            this.SetMotivationActiveAddSaleInternetOrder(this.cbMotivationActiveAddSaleInternetOrder.Checked);
        }

        private void cbeKizTypeAcception_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of acceptance type unchecks the trusted-supplier flag and makes it
            // editable again.
            if (this.checkTrustedSupplier.Checked)
            {
                this.checkTrustedSupplier.Checked = false;
            }
            this.checkTrustedSupplier.Enabled = true; 
        }

        /// <summary>
        /// отработка признака эдо отправка электронных накладных(доп. признак)
        /// </summary>
        private void checkBoxEDMParticipantGardelia_CheckStateChanged(object sender, EventArgs e)
        {
            CheckBox chBox = (CheckBox)sender;

            // Only checking is validated. Unchecking passes through unchanged.
            if (chBox.Checked)
            {
                bool isInnKppFinish = this.GetCheckBoxEDMParticipantGardeliaEnabledState();

                if (!isInnKppFinish)
                {
                    // The handler is detached around the programmatic uncheck so that the change
                    // does not re-enter this method.
                    chBox.CheckStateChanged -= new EventHandler(this.checkBoxEDMParticipantGardelia_CheckStateChanged);
                    chBox.Checked = false;
                    chBox.CheckStateChanged += new EventHandler(this.checkBoxEDMParticipantGardelia_CheckStateChanged);
                }
            }            
        }

        private void ContractorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // These handlers are unhooked only when isGardelia is true, so they are not run while
            // the form closes.
            if (this.isGardelia)
            {
                this.checkBoxEDMParticipantGardelia.CheckStateChanged -= checkBoxEDMParticipantGardelia_CheckStateChanged;

                this.txtINN.ValueChanged -= txtINNorKPP_ValueChanged;
                this.txtKPP.ValueChanged -= txtINNorKPP_ValueChanged;
            }
        }

        /// <summary>
        /// отработка включения/отключения признака эдо отправка электронных накладных(доп. признак)
        /// </summary>        
        private bool GetCheckBoxEDMParticipantGardeliaEnabledState()
        {
            // Each flag is true when its field is blank or whitespace, so true means the field is
            // missing.
            bool isInnFinish = string.IsNullOrWhiteSpace(this.txtINN.Value);
            bool isKppFinish = string.IsNullOrWhiteSpace(this.txtKPP.Value);

            if (isInnFinish || isKppFinish)
            {
                StringBuilder strBl = new StringBuilder();                
                strBl.AppendLine("Необходимо заполнить поля на вкладке \"Данные\":");
                // AppendLine(NewLine) adds an extra blank line between the heading and the list of
                // fields.
                strBl.AppendLine(System.Environment.NewLine);

                // Only the blank fields are listed. For example, with INN filled and KPP empty,
                // the message names only КПП and the method returns false.
                if (isInnFinish)
                {
                    strBl.AppendLine("ИНН");                    
                }

                if(isKppFinish)
                {
                    strBl.AppendLine("КПП");                                
                }
                
                MessageBox.Show(strBl.ToString(), "Не заполненый обязательные поля!", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            return true;            
        }


        /// <summary>
        /// событие при изменении значений ИНН или КПП
        /// </summary>        
        private void txtINNorKPP_ValueChanged(object sender, EventArgs e)
        {
            TextEdit textEditCell = (TextEdit)sender;

            // Clearing either INN or KPP while the participant flag is checked warns the user and
            // unchecks it. Unchecking fires CheckStateChanged, but that handler acts only on
            // checking, so no second message appears.
            if (String.IsNullOrWhiteSpace(textEditCell.Text) && this.checkBoxEDMParticipantGardelia.Checked)
            {
                MessageBox.Show("Для признака Дополнительно -> \"Участник ЭДО\" необходимы заполненные ИНН и КПП. Признак будет автоматически снят!", 
                    "Дополнительно -> \"Участник ЭДО\" будет автоматически снят!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                checkBoxEDMParticipantGardelia.Checked = false;
            }
        }
    }
}
