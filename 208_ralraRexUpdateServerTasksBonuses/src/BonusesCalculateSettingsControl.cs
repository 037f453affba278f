/*
 * Edits the settings of the bonus calculation task through a WinForms panel. The constructor fills
 * the contractor, restore type and restore destination lists. LoadSettings must then be given a
 * BonusesCalculateTaskSettings, whose ChequeItemProfitRestore value _Object2Control copies into
 * the controls. SaveSettings later copies the controls back into that same object. The automatic
 * period option is enabled only while market codes are entered, and checking it disables the day
 * count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.BonusesCalculate
{
    /// <summary>
    /// Панель настроек задачи по расчёту бонусов
    /// </summary>
    public partial class BonusesCalculateSettingsControl : UserControl, ITaskSettingsEditor
    {
        /// <summary>
        /// Объект конфигурации задачи
        /// </summary>
        internal BonusesCalculateTaskSettings _settings;
        /// <summary>
        /// Filled once in Init and never null after construction; _Object2Control searches it for
        /// the saved contractor id.
        /// </summary>
        private List<Contractor> _contractorList = null;
        #region ITaskSettingsEditor Members

        /// <summary>
        /// Read from and written back to _settings.ChequeItemProfitRestore; it is null until
        /// LoadSettings runs, or when the settings hold no value.
        /// </summary>
        ralraRex.Dictionary.BusinessObjects.Bonuses.CHEQUE_ITEM_PROFIT_RESTORE _settingsValue;

        /// <summary>
        /// Событие изменения данных в панели
        /// </summary>
        public event EventHandler ControlDataChanged;
        /// <summary>
        /// Возбудить событие изменения данных в панели
        /// </summary>
        protected void OnControlDataChanged(EventArgs e)
        {
            if (ControlDataChanged != null)
                ControlDataChanged(this, e);
        }

        #endregion

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public BonusesCalculateSettingsControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it fills combo boxes created there.
            this.Init();
        }

        /// <summary>
        /// Loads contractors from the data layer and fills the three combo boxes. When any
        /// contractor exists, an empty Contractor is added first so the choice can be cleared;
        /// saving that item gives Guid.Empty, since its id is never set.
        /// </summary>
        private void Init()
        {
            DataSet dsContractor = BonusesCalculateBL.GetContractor();
            this._contractorList = this.GetContractorList(dsContractor);

            this.cbContractor.SelectedIndex = -1;
            if (this._contractorList != null && this._contractorList.Any())
            {
                this.cbContractor.Items.Add(new Contractor());
                foreach (var element in this._contractorList)
                {
                    this.cbContractor.Items.Add(element);
                }
                this.cbContractor.DisplayMember = "Name";
            }

            // Items are added in the order Enum.GetValues returns them, so the item's index, not
            // the enum value, is saved as RESTORE_TYPE or RESTORE_DESTINATION.
            foreach (ralraRex.MetaData.Enums.EBonusesRestoreType type in Enum.GetValues(typeof(ralraRex.MetaData.Enums.EBonusesRestoreType)))
                this.cbRestoreType.Items.Add(ralraRex.MetaData.EnumDescriptionAttribute.GetEnumDescription(type));
            foreach (ralraRex.MetaData.Enums.EBonusesRestoreDestination destination in Enum.GetValues(typeof(ralraRex.MetaData.Enums.EBonusesRestoreDestination)))
                this.cbRestoreDestination.Items.Add(ralraRex.MetaData.EnumDescriptionAttribute.GetEnumDescription(destination));
        }

        /// <summary>
        /// Загрузить данные в панель из объекта конфигурации задачи
        /// </summary>
        public void LoadSettings(ITaskSettings settings)
        {
            // Expects a BonusesCalculateTaskSettings; any other type leaves _settings null, and
            // the next line throws.
            _settings = settings as BonusesCalculateTaskSettings;
            _settingsValue = _settings.ChequeItemProfitRestore;
            _Object2Control();
        }

        private void _Object2Control()
        {
            // These are the defaults shown when nothing is saved: the first restore type and
            // destination, 90 days, and automatic period disabled.
            this.chAutomaticPeriod.Enabled = false;

            cbRestoreType.SelectedIndex = 0;
            cbRestoreDestination.SelectedIndex = 0;

            this.numPeriodDays.Value = 90;

            if (_settingsValue == null)
                return;

            SetPeriodDays(_settingsValue);
            // Checking this box raises chAutomaticPeriod_CheckedChanged, which disables the day
            // count.
            this.chAutomaticPeriod.Checked = _settingsValue.AUTO_CALCULATE_DATE;
            
            // If no contractor has the saved id, the combo keeps its empty selection.
            Contractor ct = this._contractorList.Find(c => c.idContractorGlobal == this._settingsValue.ID_CONTRACTOR_GLOBAL);
            if (ct != null)
                this.cbContractor.SelectedItem = ct;
            
            // ComboBox throws ArgumentOutOfRangeException if a saved index is not below its item
            // count.
            cbRestoreType.SelectedIndex = this._settingsValue.RESTORE_TYPE;
            cbRestoreDestination.SelectedIndex = this._settingsValue.RESTORE_DESTINATION;
            // Codes are joined with ';', the same separator _Control2Object splits on; setting the
            // text can raise tbCodeMM_TextChanged.
            tbCodeMM.Text = string.Join(";", this._settingsValue.MARKET_CODE_LIST);
            this.chAutomaticPeriod.Enabled = !string.IsNullOrWhiteSpace(this.tbCodeMM.Text);
        }

        private void SetPeriodDays(ralraRex.Dictionary.BusinessObjects.Bonuses.CHEQUE_ITEM_PROFIT_RESTORE settingsValue)
        {
            try
            {
                // NumericUpDown throws for values outside its Minimum..Maximum range, so a saved 0
                // or a negative count is shown as 1.
                numPeriodDays.Value = _settingsValue.PERIOD_DAYS;
            }
            catch
            {
                numPeriodDays.Value = numPeriodDays.Minimum;
            }

        }
        /// <summary>
        /// Сохранить данные из панели в объект конфигурации задачи
        /// </summary>
        public void SaveSettings()
        {
            _Control2Object();
        }

        private void _Control2Object()
        {
            if (_settingsValue == null)
                _settingsValue = new ralraRex.Dictionary.BusinessObjects.Bonuses.CHEQUE_ITEM_PROFIT_RESTORE();

            // The day count is saved even while automatic period is on and the field is disabled.
            _settingsValue.PERIOD_DAYS = (int)numPeriodDays.Value;
            _settingsValue.AUTO_CALCULATE_DATE = this.chAutomaticPeriod.Checked;
            _settingsValue.ID_CONTRACTOR_GLOBAL = this.cbContractor.SelectedItem != null
                ? ((Contractor)this.cbContractor.SelectedItem).idContractorGlobal
                : Guid.Empty;

            _settingsValue.RESTORE_TYPE = cbRestoreType.SelectedIndex;
            _settingsValue.RESTORE_DESTINATION = cbRestoreDestination.SelectedIndex;

            // Empty pieces are dropped and spaces are kept, so "A;;B; C" gives "A", "B" and " C".
            // With no codes the stored list is emptied.
            string[] codeMM = this.tbCodeMM.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            _settingsValue.MARKET_CODE_LIST = codeMM.ToList();
            
            // Needs LoadSettings to have run first, because _settings is only assigned there.
            _settings.ChequeItemProfitRestore = _settingsValue;
        }

        /// <summary>
        /// Reads only the first table and its ID_CONTRACTOR_GLOBAL and NAME columns. A null set, or
        /// one with no tables, gives an empty list, never null.
        /// </summary>
        private List<Contractor> GetContractorList(DataSet contractorDataSet)
        {
            var result = new List<Contractor>();
            if (contractorDataSet != null && contractorDataSet.Tables.Count > 0)
            {
                foreach (DataRow row in contractorDataSet.Tables[0].Rows)
                {
                    Guid id = ralraRex.MetaData.Core.Utils.GetGuid(row["ID_CONTRACTOR_GLOBAL"]);
                    string name = ralraRex.MetaData.Core.Utils.GetString(row["NAME"]);

                    result.Add(new Contractor()
                    {
                        idContractorGlobal = id,
                        Name = name
                    });
                }
            }

            return result;
        }

        #region Nested type: Contractor
        /// <summary>
        /// Combo box item; the combo shows its Name through DisplayMember.
        /// </summary>
        private class Contractor
        {
            public Guid idContractorGlobal { get; set; }
            public string Name { get; set; }
        }
        #endregion

        /// <summary>
        /// Automatic period needs market codes. Blank or whitespace text disables the box and
        /// unchecks it, and unchecking re-enables the day count.
        /// </summary>
        private void tbCodeMM_TextChanged(object sender, EventArgs e)
        {
            this.chAutomaticPeriod.Enabled = !string.IsNullOrWhiteSpace(this.tbCodeMM.Text);
            if (this.chAutomaticPeriod.Checked && !this.chAutomaticPeriod.Enabled)
                this.chAutomaticPeriod.Checked = false;
        }

        /// <summary>
        /// Days are entered by hand only while automatic calculation is off.
        /// </summary>
        private void chAutomaticPeriod_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chAutomaticPeriod.Checked)
                this.numPeriodDays.Enabled = false;
            else
                this.numPeriodDays.Enabled = true;
        }
    }
}
