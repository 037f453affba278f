/*
 * A dictionary select control for contractors that keeps the chosen contractor as a DataRowItem
 * with Id, Guid and Text. Callers can set the contractor by Id, by name, or to the own
 * organisation. Setting IdContractor loads the contractor record through an SqlLoader to fill Text
 * and Guid. SelectEntity opens the contractor picker through ContractorWrapper, passing the group,
 * the contract type and date, and the typed text as filters. The Id and name setters and a
 * successful pick all end in ValueChanged, which raises OnValueChanged before the base handling.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Client.Contractor;

namespace ralraRex.Dictionary.Client.DictionaryControl
{
    /// <summary>
    /// Универсальный элемент для выбора значения из справочника "Контрагенты"
    /// </summary>
    [DesignerCategory("Code")]
    public class ucContractorSelect : ralraRex.CommonEx.Controls.DictionarySelectControl
    {
        /// <summary>
        /// Stays null when DataService_BL cannot be created; the loader is still built with it.
        /// </summary>
        private DataService_BL _dataService;

        private SqlLoader<CONTRACTOR> _loader;

        /// <summary>
        /// Создание элемента
        /// </summary>
        public ucContractorSelect()
        {
            _pluginMnemocode = "CONTRACTOR";
            // In the designer neither the data service nor the loader is created, so Value then
            // returns null.
            if (!Utils.IsDesignMode(this))
            {
                try
                {
                    _dataService = new DataService_BL();
                }
                catch
                {
                    // Any construction failure is swallowed here, so the control can still be
                    // created.
                    _dataService = null;
                }
                _loader = new SqlLoader<CONTRACTOR>("MV_CONTRACTOR_MASTER", _dataService);
                _eLikeTextOption = ELikeTextOption.SearchByNameLocalizing;
            }
        }

        [Browsable(true)]
        public event EventHandler OnValueChanged;

        /// <summary>
        /// Установить собственной организации
        /// </summary>
        public void LoadContractorSelf()
        {
            // Does nothing when no self contractor is found; otherwise it goes through the
            // IdContractor setter, which reloads the record and raises ValueChanged.
            var contractorBL = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
            var contractor = contractorBL.GetSelfContractor1();

            if (contractor != null)
            {
                this.IdContractor = contractor.ID_CONTRACTOR;
            }
        }

        #region Contractor properties

        /// <summary>
        /// Выбранная запись
        /// </summary>
        public override object Value
        {
            get
            {
                CONTRACTOR result = null;

                // Each read calls LoadById again and nothing is cached; with no selection or no
                // loader the result is null.
                if (_selectedItem != null && _loader != null)
                    result = _loader.LoadById(_selectedItem.Id);

                return result;
            }
        }

        /// <summary>
        /// Выбранная запись
        /// </summary>
        public System.Guid IdGlobal
        {
            get
            {
                if (_selectedItem != null)
                    return _selectedItem.Guid;

                return System.Guid.Empty;
            }
        }

        /// <summary>
        /// Идентификатор контрагента
        /// </summary>
        public long IdContractor
        {
            get
            {
                if (_selectedItem != null)
                    return _selectedItem.Id;

                return 0;
            }
            set
            {
                // Поддержка работоспособности в дизайнере
                if (Utils.IsDesignMode(this))
                {
                    return;
                }

                if (_selectedItem == null)
                {
                    _selectedItem = new DataRowItem();
                }

                _selectedItem.Id = value;

                // Value is read here to fill Text and Guid from the loaded contractor; if none is
                // found for the Id, Text becomes empty and Guid becomes Guid.Empty, while the Id
                // is still kept.
                if (Value != null)
                {
                    _selectedItem.Text = ((CONTRACTOR)Value).NAME;
                    _selectedItem.Guid = ((CONTRACTOR)Value).ID_CONTRACTOR_GLOBAL;
                }
                else
                {
                    _selectedItem.Text = "";
                    _selectedItem.Guid = System.Guid.Empty;
                }

                ValueChanged();
            }
        }

        public long IdContractorGroup { get; set; }

        /// <summary>
        /// Наименование контрагента
        /// </summary>
        public string ContractorName
        {
            get
            {
                if (_selectedItem != null)
                    return _selectedItem.Text;

                return string.Empty;
            }
            set
            {
                if (_selectedItem == null)
                {
                    _selectedItem = new DataRowItem();
                }

                // Only Text is changed; the Id and Guid of the current selection stay as they
                // were.
                _selectedItem.Text = value;
                ValueChanged();
            }
        }

        /// <summary>
        /// Отсрочка в днях для работы через договор.
        /// </summary>
        public short DaysOfDeferredPayment
        {
            get
            {
                // With no contractor selected this returns 0 without a call; otherwise each read
                // asks CONTRACTOR_BL again.
                if (IdContractor == 0)
                {
                    return 0;
                }

                var contractorBl = new CONTRACTOR_BL();
                return contractorBl.GetDaysOfDeferredPayment(IdContractor);
            }
        }

        public string ContractType { get; set; }

        public DateTime ContractDate { get; set; }
        #endregion

        protected override void SelectEntity()
        {
            if (!String.IsNullOrEmpty(_pluginMnemocode))
            {
                // A new wrapper, and so a new plugin view, is made for each pick and disposed when
                // the block ends.
                using (var wrapper = new ContractorWrapper())
                {
                    // Фильтр по группе контрагентов
                    if (IdContractorGroup > 0)
                    {
                        wrapper.IdContractorGroup = IdContractorGroup;
                    }

                    if (!string.IsNullOrWhiteSpace(ContractType))
                    {
                        wrapper.ContractType = ContractType;
                        wrapper.ContractDate = ContractDate;
                    }

                    // The typed text goes to the wrapper as ContractorName, which fills the form's
                    // contractor filter rather than the grid's @FILTER_TEXT parameter.
                    if (!string.IsNullOrEmpty(Text))
                    {
                        wrapper.ContractorName = Text;
                    }

                    // ShowPlugin can return true without showing a form when exactly one
                    // contractor matches the filters; in either case the selection is adopted only
                    // when SelectedItem is non-null.
                    if (wrapper.ShowPlugin(ESelectMode.SelectMode) && wrapper.SelectedItem != null)
                    {
                        _selectedItem = wrapper.SelectedItem;
                        Text = wrapper.SelectedItem.Text;
                        ValueChanged();
                    }
                }
            }
        }

        protected override void ValueChanged()
        {
            // Subscribers to OnValueChanged are notified before the base class runs its own
            // handling.
            if (OnValueChanged != null)
                OnValueChanged(this, EventArgs.Empty);

            base.ValueChanged();
        }
    }

}
