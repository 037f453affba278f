using System;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using System.Data.SqlClient;
using Logger = ralraRex.MetaData.Core.Logger;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms
{
    /// <summary>
    /// Шаблонная форма для работы со справочниками.
    /// </summary>
    public partial class DictionaryBaseForm<T_BO, T_BL, T_EditAction, T_BO_Master, T_BL_Master> :
        DialogBase
        where T_BO : DomainObject, IBusinessObjectMembers, IMasterItemMember, new()
        where T_BL : IBusinessLogicMembers
        where T_EditAction : PluginAction, new()
        where T_BO_Master : DomainObject, IBusinessObjectMembers, new()
        where T_BL_Master : IBusinessLogicMembers
    {
        #region Приватные поля.

        //Режим работы формы
        private EEditMode mEditMode = default(EEditMode);
        //флаг изменения полей формы
        private bool _mHasChanges = false;
        //идентификатор редактируемого объекта, заданный извне
        private long itemID;

        #endregion

        #region Защищенные поля.

        /// <summary>
        /// Writes are meant to go through mIsCanChangeSysFlags checks; setting this during InitForm
        /// would be overwritten by SetSysFlagsAfterInit.
        /// </summary>
        protected bool mHasChanges
        {
            get { return _mHasChanges; }
            set { _mHasChanges = value; }
        }

        [DefaultValue(false), Browsable(false), Description("Были изменения?")]
        protected override bool HasChanges
        {
            get { return this.mHasChanges; }
        }
        //контроллер мета-грида, вызвавшего форму редактирования БО
        protected IGridController mGridController = null;
        //флаг пытался ли пользователь сохранить запись, ищменился ли режим,
        //если true, то больше сохранять не нужно, иначе вывод подтверждения какое 
        //принято решение для сохранения записей. Например:
        //   Вариант 1:   Сохранить в мастер гриде и закрыть
        //   Вариант 2:   Сохранить в текущем гриде
        //Под текущим подразумевается та форма детализации,справочника,документа.. в которой,
        //вы сейчас работаете. 
        protected bool mIsSaving = false;
        //контрол, содержащий данные элемента из мастер грида
        protected System.Windows.Forms.Control mMasterControl;
        #endregion

        #region Публичные свойства.

        [Browsable(false), Description("Экземпляр БО")]
        public T_BO EditedItem
        {
            get { return this.mEditedItem; }
        }

        [Browsable(false), Description("Контрол содержащий данные элемента из мастер грида.")]
        public System.Windows.Forms.Control MasterControl
        {
            get { return this.mMasterControl; }
        }

        [Description("Идентификатор объекта БЛ."), Browsable(false)]
        public long ItemID
        {
            set { itemID = value; }
        }

        #endregion

        #region Защищенные свойства.

        //бизнес-логика для работы с БО формы
        private T_BL mBL = default(T_BL);

        [Browsable(false), Description("Экземпляр объекта БЛ.")]
        protected T_BL BL
        {
            get { return mBL; }
        }

        #endregion

        /// <summary>
        /// Редактируемый бизнес-объект.
        /// </summary>
        private T_BO mEditedItem = default(T_BO);

        /// <summary>
        /// Может ли форма менять HasChanges? и IsSaving?
        /// </summary>
        protected bool mIsCanChangeSysFlags = true;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DictionaryBaseForm()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Возвращает ID редактируемого объекта.
        /// </summary>
        private long GetItemID()
        {
            if (itemID != 0)
            {
                return itemID;
            }

            long item_id = 0;

            if (mGridController != null)
            {
                switch (mGridController.MetaGrid.GridPosition)
                {
                    // A master grid takes the id from the first grid of the plugin form, a detail
                    // grid from its own selected row; other positions give 0.
                    case EGridPosition.Master: item_id = mGridController.PluginForm.Grid(0).RowId(); break;
                    case EGridPosition.Detail: item_id = mGridController.RowId(); break;
                    default: break;
                }
            }
            else if (mEditedItem != null)
            {
                item_id = mEditedItem.BusinessObjectId;
            }
            return item_id;
        }

        #region Публичные методы.

        /// <summary>
        /// Инициализация формы.
        /// </summary>
        /// <param name="pGridController">Мета-контроллер грида.</param>
        /// <param name="pEditMode">Режим работы формы.</param>
        public void InitForm(IGridController pGridController, EEditMode pEditMode)
        {
            // Kept before the adapter is built so mGridController is set even when the other
            // overload is called from here.
            mGridController = pGridController;
            if (mGridController != null)
            {
                InitForm(new IDocumentsFormToMetaPluginAdapter(mGridController), pEditMode);
            }
            else
            {
                InitForm((IDocumentsForm)null, pEditMode);
            }
        }

        /// <summary>
        /// Инициализация формы.
        /// </summary>
        /// <param name="documentForm"></param>
        /// <param name="pEditMode"></param>
        public override void InitForm(IDocumentsForm documentForm, EEditMode pEditMode)
        {
            mEditMode = pEditMode;

            base.InitForm(documentForm, mEditMode);

            //Запретить изменения системных свойств формы.
            mIsCanChangeSysFlags = false;

            //Инициализация бизнес-логики.
            if (mBL == null)
            {
                mBL = (T_BL)BLProvider.Instance.GetBL(typeof(T_BL));
            }

            //В любом случае при вызове InitForm инициализируется свойство EditedItem
            if (mEditedItem != null)
            {
                ClearDetails();
            }
            mEditedItem = GetNewEditedItem();

            //Блокировка контролов.
            EnabledControls();

            //Отображение информации на контролы.
            Item2Controls();

            //Разрешить изменять свойства системные свойства формы.
            mIsCanChangeSysFlags = true;

            //Установить системные свойства в зависимости от положения, типа формы.
            SetSysFlagsAfterInit();
        }

        #endregion

        #region Защищенные методы.

        /// <summary>
        /// Установить системные свойства формы после инициализации формы.
        /// </summary>
        protected void SetSysFlagsAfterInit()
        {
            if (!mIsCanChangeSysFlags)
            {
                return;
            }

            switch (mEditMode)
            {
                // Insert starts unsaved, Edit starts as already saved so an untouched edit closes
                // without writing, None is treated as changed and unsaved. Any other mode throws.
                case EEditMode.Insert: mHasChanges = mIsSaving = false; break;
                case EEditMode.Edit: mHasChanges = false; mIsSaving = true; break;
                case EEditMode.None: mHasChanges = true; mIsSaving = false; break;
                default: throw new Exception(string.Format("Режим [{0}] не поддерживается!", mEditMode.ToString())); 
            }
        }

        /// <summary>
        /// Редактируемый объект для InitForm: при добавлении - новый (элемент детализации
        /// привязывается к текущей строке мастер-грида), иначе - загруженный через БЛ по ID
        /// (копия - без ID).
        /// </summary>
        protected virtual T_BO GetNewEditedItem()
        {
            if (mBL == null)
            {
                mBL = (T_BL)BLProvider.Instance.GetBL(typeof(T_BL));
            }

            long id = GetItemID();
            if (mEditMode == EEditMode.Insert || id == 0)
            {
                T_BO item = new T_BO();
                if (mGridController != null && mGridController.MetaGrid.GridPosition == EGridPosition.Detail)
                {
                    IGridController master = mGridController.PluginForm.Grid(0);
                    item.ID_MASTER_ITEM = master.RowId();
                    item.MASTER_ITEM_NAME = master.RowText();
                }
                return item;
            }

            T_BO loaded = (T_BO)mBL.Load(id, EMode.None);
            if (mEditMode == EEditMode.Copy)
            {
                loaded.BusinessObjectId = 0;
            }
            return loaded;
        }

        /// <summary>
        /// Блокировка контролов: в режиме просмотра недоступно все, кроме кнопок; связь с
        /// мастер-элементом не меняется, если она уже задана.
        /// </summary>
        protected virtual void EnabledControls()
        {
            SetEnabledAllControls(mEditMode != EEditMode.View);
            if (mMasterControl != null)
            {
                DisableMasterControl();
            }
        }

        /// <summary>
        /// Установить связь элемента детализации с соответствующим мастер-элементом.
        /// (отключить возможность менять связь в элементе детализации)
        /// </summary>
        protected void DisableMasterControl()
        {
            CheckEditedItem();

            // The link is locked only when the item already has a master; mMasterControl must be
            // set by the derived form before this runs.
            if (mEditedItem.ID_MASTER_ITEM != 0)
            {
                mMasterControl.Enabled = false;
            }
        }

        /// <summary>
        /// Установить мастер-объект.
        /// </summary>
        /// <param name="pMasterItem"></param>
        public virtual void SetMasterItem(T_BO_Master pMasterItem)
        {
            CheckEditedItem();

            mEditedItem.ID_MASTER_ITEM = pMasterItem.BusinessObjectId;
            mEditedItem.MASTER_ITEM_NAME = pMasterItem.BusinessObjectName;
        }

        /// <summary>
        /// Загрузить данные из таблиц, связанных с загружаемым объектом.
        /// </summary>
        protected virtual void LoadDetails()
        {
            CheckEditedItem();

            LoadDetails(ref this.mEditedItem);
        }

        /// <summary>
        /// Загрузить данные из таблиц, связанных с загружаемым объектом.
        /// </summary>
        protected virtual void LoadDetails(ref T_BO pItem)
        {
        }

        /// <summary>
        /// Очистить данные таблиц, связанных с загружаемым объектом.
        /// </summary>
        protected virtual void ClearDetails()
        {
            CheckEditedItem();
        }

        /// <summary>
        /// Действие по сохранению бизнес-объекта.
        /// </summary>
        protected virtual bool OnSaveButtonClick()
        {
            bool result = false;
            try
            {
                CheckEditedItem();

                //Перенос информации с контролов на бизнес-объект.
                Controls2Item();
                //Сохранение изменений в БД.
                mEditedItem.BusinessObjectId = mBL.Save(this.mEditedItem, EMode.None);
                //Обновление мастер-грида.
                if ((!GridController.IsNullOrPluginFormDisposed(mGridController)))
                {
                    mGridController.RefreshRow(mEditedItem.BusinessObjectId);
                    mGridController.SelectRowById(mEditedItem.BusinessObjectId);
                }
                if (mIsCanChangeSysFlags)
                {
                    mHasChanges = false;
                }

                result = true;
            }
            catch (SqlException eSql)
            {
                // SQL errors are logged by message only, without the SqlException details.
                Logger.Exception(new Exception(string.Format("{0}", eSql.Message)));
                return false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
            return result;
        }

        /// <summary>
        /// Устновить доступности (установить Enabled) всех контролов.
        /// </summary>
        protected virtual void SetEnabledAllControls(bool pEnabled)
        {
            foreach (System.Windows.Forms.Control c in this.Controls)
            {
                // The button panel stays enabled so the form can still be saved or closed.
                if (!c.Equals(this.panelButtons))
                {
                    c.Enabled = pEnabled;
                }
            }
        }

        /// <summary>
        /// Установка подсказки контролам.
        /// </summary>
        protected virtual void SetToolTips()
        {
        }

        /// <summary>
        /// Отображение информации БО на контролах.
        /// </summary>
        protected virtual void Item2Controls()
        {
            //Это чтоб исключить ошибку, если мы ни разу не инициализировали наше свойство, 
            //но использовали его.
            if (mEditedItem == null)
            {
                mEditedItem = this.GetNewEditedItem();
            }
        }

        /// <summary>
        /// Перенос информации с контролов на БО.
        /// </summary>
        protected virtual void Controls2Item()
        {
            //Это чтоб исключить ошибку, если мы ни разу не инициализировали наше свойство, 
            //но использовали его.
            if (mEditedItem == null)
            {
                mEditedItem = this.GetNewEditedItem();
            }
        }

        /// <summary>
        /// Выполается ли проверка контролов перед сохранением?
        /// </summary>
        /// <param name="pMessage"></param>
        protected virtual bool ValidateControls(out string pMessage)
        {
            pMessage = string.Empty;

            return true;
        }

        /// <summary>
        /// Обновить описание элементов в мастер-гриде.
        /// </summary>
        protected virtual void RefreshLinkedGrid()
        {
              CheckEditedItem();


            if (ParentList != null)
            {
                ParentList.MasterRowUpdate(this.mEditedItem);
            }
        }

        #endregion

        #region Приватные методы.

        /// <summary>
        /// Проверка (контролов) на готовность к передачи на сервер.
        /// </summary>
        private bool IsValid()
        {
            // A validation message is shown to the user; an exception inside validation is logged
            // and counts as invalid.
            try {
                string message = string.Empty;
                bool isValid = ValidateControls(out message);
                if (!isValid)
                {
                    ralraRex.Common.Logger.ShowDialog("ВНИМАНИЕ", message);
                }
                return isValid;
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
            }
            return false;
        }

        #endregion

        #region Обработчики событий.

        /// <summary>
        /// Save flow: BeforeSave, item check, validation, then a write only when there are unsaved
        /// changes.
        /// </summary>
        private bool DictionaryBaseForm_CommandSave(object sender)
        {
            try
            {

                BeforeSave();

                this.CheckEditedItem();

                //Контроллирование правильности ввода.
                if (!this.IsValid())
                {
                    return false;
                }

                //Если были произведены изменения...
                if (this.HasChanges && mIsCanChangeSysFlags)
                {                    
                    mIsSaving = false;           
                }

                //...то нельзя сохранять ранее введенную информацию, нужно "удалить" 
                //эту ранее введенную информацию, если есть ID, и занести новую с новым свойством.
                //Возможные варианты для пользователей:
                // или Сохранить в мастер гриде и закрыть;
                // или Сохранить в текущем гриде, форме детализации, мастер грида(Код гласит Edit).
                if (this.mIsSaving == true)
                {
                    return true;
                }

                //Действие по сохранению.
                if (this.OnSaveButtonClick())
                {
                    if (mIsCanChangeSysFlags)
                    {
                        // After a successful save the form counts as saved until the next change.
                        mIsSaving = true; //мы отказываемся от мастер-грида и работаем в рамках детализации
                    }
                    
                    // The master row is updated only after a successful save, so it never shows
                    // unsaved values.
                    this.RefreshLinkedGrid();

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            return false;
        }

        private void DictionaryBaseForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.SetToolTips();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        #endregion

        #region Вспомогательные методы.

        /// <summary>
        /// Проверка задания редактируемого объекта.
        /// </summary>
        protected void CheckEditedItem()
        {
            if (this.mEditedItem == null)
            {
                throw (new Exception("Не был инициализирован БО. Действие невозможно!" +
                            "\r\n(Инициализация производится в методе InitForm(...))"));
            }
        }

        protected virtual void BeforeSave()
        {

        }

        #endregion
        #region Windows Form Designer generated code

        System.ComponentModel.IContainer components;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
        {
            this.panelButtons.SuspendLayout(); 
            this.SuspendLayout(); 

            this.toolTipMain.Active = true;
            this.toolTipMain.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipMain.ToolTipTitle = "Описание";

            //Выполнить базовую инициализацию формы.
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F); 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
            this.ClientSize = new System.Drawing.Size(459, 125); 
            this.Name = "DictionaryBaseForm"; 
            this.ShowInTaskbar = false; 
            this.Text = "Базовая шаблонная форма для справочников"; 
            this.CommandSave +=new ralraRex.Controls.Windows.CommandDelegate(DictionaryBaseForm_CommandSave);     this.Load +=new EventHandler(DictionaryBaseForm_Load);     this.panelButtons.ResumeLayout(false);     this.ResumeLayout(false);
        }

        #endregion
    }
}
