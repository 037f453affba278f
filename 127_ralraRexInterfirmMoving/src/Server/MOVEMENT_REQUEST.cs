using System;
using System.Collections.Generic;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Заявка на перемещение
    /// </summary>
    public class MOVEMENT_REQUEST : IBusinessObject, IReserveDoc
    {
        #region Private fields
        private Guid _ID_MOVEMENT_REQUEST_GLOBAL;
        private string _DOC_NUM;
        private string _REQUEST_NUM;
        private string _BASE_DOC_NUM;
        private DateTime _DOC_DATE;
        private string _DOC_STATE;
        private string _MOVEMENT_REQUEST_TYPE;
        private string _MOVEMENT_REQUEST_TYPE_NAME;

        private long _ID_CONTRACTOR_FROM_AP; //Код АП "От кого"
        private long _ID_CONTRACTOR_FROM; //Идентификатор "От кого"
        private Guid _ID_CONTRACTOR_GLOBAL_FROM; //Глобальный идентификатор "От кого"
        private long _ID_CONTRACTOR_TO_AP; //Код АП "Кому"
        private long _ID_CONTRACTOR_TO; //Идентификатор "Кому"
        private Guid _ID_CONTRACTOR_GLOBAL_TO; //Глобальный идентификатор "Кому"

        private long _ID_CONTRACTOR_SELF; // Идентификатор своего

        private DateTime _BEST_BEFORE; //Требуемая дата доставки
        private DateTime _DATE_DELETED;
        private string _COMMENT;

        private readonly List<MOVEMENT_REQUEST_ITEM> _items; //Список строк заявки на перемещение
        private readonly ValidatableList<MOVEMENT_REQUEST_ITEM_LOT> _lotItems; //Список строк заявки в партиях
        private readonly List<MOVEMENT_REQUEST_STORE> _stores; //Места хранения
        #endregion
        #region Public properties

        /// <summary>
        /// Глобальный идентификатор документа
        /// </summary>
        [XmlProperty, DataProperty]
        public Guid ID_MOVEMENT_REQUEST_GLOBAL
        {
            get { return _ID_MOVEMENT_REQUEST_GLOBAL; }
            set { _ID_MOVEMENT_REQUEST_GLOBAL = value; }
        }

        /// <summary>
        /// Номер документа
        /// </summary>
        [XmlProperty, DataProperty]
        public string DOC_NUM
        {
            get { return _DOC_NUM; }
            set { _DOC_NUM = value; }
        }

        /// <summary>
        /// Номер заявки
        /// </summary>
        [XmlProperty, DataProperty]
        public string REQUEST_NUM
        {
            get { return _REQUEST_NUM; }
            set { _REQUEST_NUM = value; }
        }

        /// <summary>
        /// Номер документа-основания (заказ, который сформировал эту же заявку)
        /// Если нет - NULL
        /// </summary>
        [XmlProperty, DataProperty]
        public string BASE_DOC_NUM
        {
            get { return _BASE_DOC_NUM; }
            set { _BASE_DOC_NUM = value; }
        }


        /// <summary>
        /// Дата документа
        /// </summary>
        [XmlProperty, DataProperty]
        public DateTime DOC_DATE
        {
            get { return _DOC_DATE; }
            set { _DOC_DATE = value; }
        }
        /// <summary>
        /// Состояние документа
        /// </summary>
        [XmlProperty, DataProperty]
        public string DOC_STATE
        {
            get { return _DOC_STATE; }
            set { _DOC_STATE = value; }
        }

        /// <summary>
        /// Тип заявки
        /// </summary>
        [XmlProperty, DataProperty]
        public string MOVEMENT_REQUEST_TYPE
        {
            get { return _MOVEMENT_REQUEST_TYPE; }
            set { _MOVEMENT_REQUEST_TYPE = value; }
        }

        /// <summary>
        /// Имя типа.
        /// </summary>
        [DataProperty]
        public string MOVEMENT_REQUEST_TYPE_NAME
        {
            get { return _MOVEMENT_REQUEST_TYPE_NAME; }
            set { _MOVEMENT_REQUEST_TYPE_NAME = value; }
        }

        [XmlProperty, DataProperty]
        public long ID_CONTRACTOR_FROM_AP
        {
            get { return _ID_CONTRACTOR_FROM_AP; }
            set { _ID_CONTRACTOR_FROM_AP = value; }
        }

        [DataProperty, XmlProperty]
        public long ID_CONTRACTOR_FROM
        {
            get { return _ID_CONTRACTOR_FROM; }
            set { _ID_CONTRACTOR_FROM = value; }
        }

        [XmlProperty, DataProperty]
        public Guid ID_CONTRACTOR_GLOBAL_FROM
        {
            get { return _ID_CONTRACTOR_GLOBAL_FROM; }
            set { _ID_CONTRACTOR_GLOBAL_FROM = value; }
        }

        [XmlProperty, DataProperty]
        public long ID_CONTRACTOR_TO_AP
        {
            get { return _ID_CONTRACTOR_TO_AP; }
            set { _ID_CONTRACTOR_TO_AP = value; }
        }

        [XmlProperty, DataProperty]
        public long ID_CONTRACTOR_TO
        {
            get { return _ID_CONTRACTOR_TO; }
            set { _ID_CONTRACTOR_TO = value; }
        }

        [XmlProperty, DataProperty]
        public Guid ID_CONTRACTOR_GLOBAL_TO
        {
            get { return _ID_CONTRACTOR_GLOBAL_TO; }
            set { _ID_CONTRACTOR_GLOBAL_TO = value; }
        }

        [DataProperty]
        public long ID_CONTRACTOR_SELF
        {
            get { return _ID_CONTRACTOR_SELF; }
            set { _ID_CONTRACTOR_SELF = value; }
        }

        /// <summary>
        /// Дата доставки
        /// </summary>
        [XmlProperty, DataProperty]
        public DateTime BEST_BEFORE
        {
            get { return _BEST_BEFORE; }
            set { _BEST_BEFORE = value; }
        }
        
        /// <summary>
        /// Дата удаления.
        /// </summary>
        [XmlProperty, DataProperty]
        public DateTime DATE_DELETED
        {
            get { return _DATE_DELETED; }
            set { _DATE_DELETED = value; }
        }

        /// <summary>
        /// Комментарии
        /// </summary>
        [XmlProperty, DataProperty]
        public string COMMENT
        {
            get { return _COMMENT; }
            set { _COMMENT = value; }
        }

        /// <summary>
        /// Список строк заявки на перемещение
        /// </summary>
        [XmlProperty("ITEM")]
        public List<MOVEMENT_REQUEST_ITEM> Items
        {
            get { return _items; }
        }
        /// <summary>
        /// Список строк заявки в партиях
        /// </summary>
        [XmlProperty("LOT")]
        public ValidatableList<MOVEMENT_REQUEST_ITEM_LOT> LotItems
        {
            get { return _lotItems; }
        }
        /// <summary>
        /// Места хранения
        /// </summary>
        public List<MOVEMENT_REQUEST_STORE> Stores
        {
            get { return _stores; }
        }
        public Guid RowGuid
        {
            get { return _ID_MOVEMENT_REQUEST_GLOBAL; }
        }
        public long RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return _DOC_NUM; }
        }



        #endregion
        #region Constructor

        public MOVEMENT_REQUEST()
        {
            _items = new List<MOVEMENT_REQUEST_ITEM>();
            _lotItems = new ValidatableList<MOVEMENT_REQUEST_ITEM_LOT>(OnValidateItem);
            _stores = new List<MOVEMENT_REQUEST_STORE>();
        }

        #endregion
        #region Events
        public ValidationHandler ValidateItem;
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
            {
                ValidateItem(sender, e);
            }
        }
        #endregion

        #region IReserveDoc

        Guid IReserveDoc.IdDocGlobal
        {
            get { return ID_MOVEMENT_REQUEST_GLOBAL; }
        }

        List<IReserveDocItem> IReserveDoc.Items
        {
            get
            {
                return LotItems.ConvertAll<IReserveDocItem>(x => x);
            }
        }

        #endregion
    }
}
