using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Controls.NewControls;
using ralraRex.Common.Params;
using ralraRex.Common;

using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Client.Core
{
	public partial class SmartContractorStoreSelect : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Ignore adds no filter, True lists only accountable stores, and False lists only
        /// non-accountable stores.
        /// </summary>
        public enum EStoreFilterAccountable
        {
            Ignore,
            True,
            False
        }

        #region Designer generated code

        private System.Windows.Forms.GroupBox ralraRexGroupControl1;
        private ralraRex.Controls.NewControls.ralraRexLabel lblContractor;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit dictContractor;
        private ralraRex.Controls.NewControls.ralraRexLabel lblStore;
        private ralraRex.Controls.NewControls.ralraRexComboBoxEdit cbStore;

        /// <summary>
        /// Признак фильтрации точек возврата:
        /// True - показать только ответственные
        /// False - показать только неответственные
        /// Ignore - не фильтровать
        /// </summary>
        private EStoreFilterAccountable _storeFilterAccountable;

        /// <summary>
        /// Группа контрагентов
        /// </summary>
        private EContractorGroup _contractorGroup;

        /// <summary>
        /// Выпадающий список точек возврата
        /// </summary>
        private System.Collections.IList _listStore;

        /// <summary>
        /// Идентификатор контрагента
        /// </summary>
        private long _contractorId;

        /// <summary>
        /// Видимость списка точек возврата
        /// </summary>
        private bool _storeVisible;
        private System.Windows.Forms.ErrorProvider errorProvider;

        /// <summary>
        /// Можно выполнять обработку событий
        /// </summary>
        private bool _canProcEvent;

        #endregion Designer generated code

        /// <summary>
        /// Событие возникает перед установкой нового контрагента
        /// </summary>
        public event SelectContractorCancelEventHandler BeforeSetContractor;
        /// <summary>
        /// Событие возникает после установки нового контрагента
        /// </summary>
        public event EventHandler ContractorChanged;
        /// <summary>
        /// Событие возникает после выбора новой точки выдачи
        /// </summary>
        public event EventHandler StoreChanged;

        /// <summary>
        /// Конструктор
        /// </summary>
		public SmartContractorStoreSelect()
		{
			InitializeComponent();

            // By default there is no accountable filter and no contractor group restriction, and
            // events are processed.
            _storeFilterAccountable = EStoreFilterAccountable.Ignore;
            _contractorGroup = EContractorGroup.Ignore;
            _canProcEvent = true;
		}

        #region Свойства

        /// <summary>
        /// Подпись контрола
        /// </summary>
        [Browsable(true)]
        [Category("Отображение")]
        public String Caption
        {
            get { return this.ralraRexGroupControl1.Text; }
            set { this.ralraRexGroupControl1.Text = value; }
        }

        /// <summary>
        /// Видимость списка точек возврата
        /// </summary>
        [Browsable(true)]
        [Category("Отображение")]
        public bool StoreVisible
        {
            get { return _storeVisible; }
            set 
            { 
                this.lblStore.Visible = value;
                this.cbStore.Visible = value;
                _storeVisible = value;
            }
        }

        /// <summary>
        /// Доступность контрола
        /// </summary>
        [Browsable(false)]
        public bool Enabled
        {
            get { return this.dictContractor.Enabled; }
            set 
            { 
                this.dictContractor.Enabled = value; 
                this.cbStore.Enabled = value;
            }
        }

        /// <summary>
        /// Доступность поля выбора контрагента
        /// </summary>
        [Browsable(false)]
        public bool ContractorEnabled
        {
            get { return this.dictContractor.Enabled; }
            set { this.dictContractor.Enabled = value; }
        }

        /// <summary>
        /// Признак фильтрации точек возврата:
        ///     True - показать только ответственные,
        ///     False - показать только неответственные,
        ///     Ignore - не фильтровать
        /// </summary>
        [Browsable(false)]
        public EStoreFilterAccountable StoreFilterAccountable
        {
            get { return _storeFilterAccountable; }
            set { _storeFilterAccountable = value; }
        }

        /// <summary>
        /// Признак группы контрагента
        /// </summary>
        [Browsable(false)]
        public EContractorGroup ContractorGroup
        {
            get { return _contractorGroup; }
            set { _contractorGroup = value; }
        }

        /// <summary>
        /// Идентификатор склада
        /// </summary>
        [Browsable(false)]
        public long StoreId
        {
            get 
            {
                long retVal = 0;
                
                // Combo items are added in the same order as _listStore, so the selected index
                // also indexes the list. With no selection the result is 0.
                if(_listStore != null && this.cbStore.SelectedIndex >= 0)
                {
                    STORE store = _listStore[this.cbStore.SelectedIndex] as STORE;
                    if (store != null)
                    {
                        retVal = store.ID_STORE;
                    }
                }

                return retVal;
            }
            set { this.FindAndSelectStore(value); }
        }

        /// <summary>
        /// Имя точки возврата
        /// </summary>
        [Browsable(false)]
        public string StoreName
        {
            // With a drop-down list this is the selected store's name, or empty when nothing is
            // selected.
            get { return this.cbStore.Text; }
        }

        /// <summary>
        /// Идентификатор контрагента
        /// </summary>
        [Browsable(false)]
        public long ContractorId
        {
            get { return _contractorId; }
            set 
            { 
                // Setting the same id again does not reload the stores, even if
                // StoreFilterAccountable has changed since the last load.
                if(_contractorId == value)
                    return;

                _contractorId = value;
                
                // Store events are muted while the list is refilled, so a host that sets
                // ContractorId in code gets no StoreChanged from the index changes that the refill
                // makes.
                _canProcEvent = false;
                FillStoreComboBox();
                _canProcEvent = true;
            }
        }

        /// <summary>
        /// Имя контрагента
        /// </summary>
        [Browsable(false)]
        public string ContractorName
        {
            get { return this.dictContractor.Text; }
            set { this.dictContractor.Text = value;}
        }

        #endregion Свойства

        #region Методы

        /// <summary>
        /// Устанавливает ошибку
        /// </summary>
        /// <param name="isStoreError">True - ошибка в точке возврата, false - ошибка в контрагенте</param>
        public void SetError(bool isStoreError, string errorText)
        {

            if (isStoreError)
            {
                this.errorProvider.SetError(this.cbStore, errorText);
                return;
            }
            
            // Passing an empty text clears the error on that field.
            this.errorProvider.SetError(this.dictContractor, errorText);
        }

        /// <summary>
        /// Передает фокус на поле выбора контрагента
        /// </summary>
        public void FocusContractor()
        {
            this.dictContractor.Focus();
        }

        /// <summary>
        /// Передает фокус на поле выбора склада
        /// </summary>
        public void FocusStore()
        {
            this.cbStore.Focus();
        }

        /// <summary>
        /// Заполняет комбобокс точек возврата: если контрагент выбран - в зависимости
        /// от установленных фильтров, иначе заполняет полный список
        /// </summary>
        private void FillStoreComboBox()
        {
            // Stores are only loaded while StoreVisible is true, so StoreVisible must be set
            // before ContractorId for the list to appear.
            if (StoreVisible)
            {
                this.cbStore.Items.Clear();
                this.cbStore.SelectedIndex = -1;

                // With no contractor (id 0 or less) the combo stays empty.
                if (_contractorId > 0)
                {
                    BusinessLogicBase bl = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(STORE_BL));
                    ParamSet paramSet = new ParamSet("ID_CONTRACTOR", _contractorId);
                    // Only stores with no deletion date are listed.
                    paramSet.And("DATE_DELETED", null);

                    // Ignore adds no IS_ACCOUNTABLE condition, so both kinds are listed.
                    if (_storeFilterAccountable == EStoreFilterAccountable.True)
                        paramSet.And("IS_ACCOUNTABLE", true);
                    if (_storeFilterAccountable == EStoreFilterAccountable.False)
                        paramSet.And("IS_ACCOUNTABLE", false);
                       
                    _listStore = bl.GetList(paramSet);

                    if (_listStore != null && _listStore.Count > 0)
                    {
                        foreach (STORE store in _listStore)
                            this.cbStore.Items.Add(store.NAME);

                        // The first store is selected automatically. With events on, this raises
                        // StoreChanged.
                        this.cbStore.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Ищем в колекции склад с указанным идентификатором и выделяем его в комбобоксе
        /// </summary>
        /// <param name="storeId">Идентификатор склада</param>
        private void FindAndSelectStore(long storeId)
        {
            if (_listStore != null)
            {
                for (int i = 0; i < _listStore.Count; i++)
                {
                    // The direct cast requires every list item to be a STORE.
                    STORE store = (STORE)_listStore[i];
                    if (store.ID_STORE == storeId)
                    {
                        // Selecting a store through StoreId does not raise StoreChanged. An id
                        // that is not in the list leaves the current selection unchanged.
                        _canProcEvent = false;
                        cbStore.SelectedIndex = i;
                        _canProcEvent = true;
                        break;
                    }
                }
            }

        }

        #endregion Методы

        #region События контролов

        private void dictContractor_ButtonClick(object sender, EventArgs e)
        {
            using (ContractorSelectWrapper cont = new ContractorSelectWrapper())
            {
                cont.ContractorGroup = this._contractorGroup;
                cont.IdContractor = _contractorId;

                //Выбираем контрагента
                if (cont.Show() == EChooseResult.Yes)
                {
                    CONTRACTOR contractor = cont.Contractor;
                    // Picking the contractor that is already set raises no events and keeps the
                    // current store.
                    if (contractor != null && contractor.ID_CONTRACTOR != _contractorId)
                    {
                        //Вызываем обработку события перед установкой нового контрагента
                        if (BeforeSetContractor != null)
                        {
                            SelectContractorCancelEventArgs args = new SelectContractorCancelEventArgs(false, contractor);
                            BeforeSetContractor(this, args);
                            // A cancelled change leaves the contractor, its name and the store
                            // list as they were.
                            if (args.Cancel)
                            {
                                //Если при обработки события возник признак откода от замены
                                //контрагента, то выходим из дальнейшей обработки
                                return;
                            }
                        }

                        // The field is set directly instead of through ContractorId, so the refill
                        // below keeps store events on and StoreChanged is raised for the first
                        // store it selects.
                        _contractorId = contractor.ID_CONTRACTOR;
                        dictContractor.Text = contractor.NAME;

                        //Вызываем обработку события после установки нового контрагента
                        if (ContractorChanged != null)
                        {
                            // ContractorChanged is raised before the refill, so a handler that
                            // reads StoreId still sees the previous contractor's store list.
                            ContractorChanged(this, EventArgs.Empty);
                        }

                        FillStoreComboBox();

                        //Вызываем обработку события после установки новой точки возврата
                        //Полагаем, что если контрагент уже выбран в другом контроле,
                        //то склад возврата пользователь выбирает сразу, то есть индекс
                        //выбранного склада всегда равно -1
                        if (cbStore.SelectedIndex < 0)
                            cbStore_SelectedIndexChanged(cbStore, EventArgs.Empty);
                    }
                }
            }
        }

        private void cbStore_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo is passed on as the sender, including for the explicit call made after a
            // contractor change.
            if(_canProcEvent && StoreChanged != null)
                StoreChanged(sender, e);
        }

        #endregion События контролов
    }
}
