using System;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Строка заявки на перемещение
    /// </summary>
    public class MOVEMENT_REQUEST_ITEM : ITableEditorItem, IBalanceOffBalance
    {
        #region Private fields
        private Guid _ID_MOVEMENT_REQUEST_ITEM_GLOBAL;

        private long _ID_GOODS; //Код АП товара

        private Guid _ID_GOODS_GLOBAL; //Глобальный идентификатор товара

        private string _AP_CODE; //Код товара в АП

        private string _GOODS_NAME; //Имя товара

        private string _PRODUCER_NAME; //Производитель товара

        private decimal _QUANTITY; //Количество основных ед. измерений на складе. 
        #endregion

        #region Public properties

        /// <summary>
        /// Глобальный идентификатор документа
        /// </summary>
        [XmlProperty, DataProperty]
        public Guid ID_MOVEMENT_REQUEST_ITEM_GLOBAL
        {
            get { return _ID_MOVEMENT_REQUEST_ITEM_GLOBAL; }
            set { _ID_MOVEMENT_REQUEST_ITEM_GLOBAL = value; }
        }

        /// <summary>
        /// Код АП товара
        /// </summary>
        [XmlProperty, DataProperty]
        public long ID_GOODS
        {
            get { return _ID_GOODS; }
            set { _ID_GOODS = value; }
        }
        /// <summary>
        /// Глобальный идентификатор товара
        /// </summary>
        [XmlProperty, DataProperty]
        public Guid ID_GOODS_GLOBAL
        {
            get { return _ID_GOODS_GLOBAL; }
            set { _ID_GOODS_GLOBAL = value; }
        }
        /// <summary>
        /// Код товара в АП
        /// </summary>
        [DataProperty]
        public string AP_CODE
        {
            get { return _AP_CODE; }
            set { _AP_CODE = value; }
        }
        /// <summary>
        /// Имя товара
        /// </summary>
        [DataProperty]
        public string GOODS_NAME
        {
            get { return _GOODS_NAME; }
            set { _GOODS_NAME = value; }
        }

        /// <summary>
        /// Производитель товара
        /// </summary>
        [DataProperty]
        public string PRODUCER_NAME
        {
            get { return _PRODUCER_NAME; }
            set { _PRODUCER_NAME = value; }
        }

        /// <summary>
        /// Количество основных ед. измерений на складе. 
        /// </summary>
        [XmlProperty, DataProperty]
        public decimal QUANTITY
        {
            get { return _QUANTITY; }
            set { _QUANTITY = value; }
        }

        private bool _OFF_BALANCE = true;

        [DataProperty]
        public bool OFF_BALANCE
        {
            get { return _OFF_BALANCE; }
            set { _OFF_BALANCE = value; }
        }


        #endregion
    }
}
