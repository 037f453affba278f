using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Client.Core.TCD.Gardelia
{
    /// <summary>
    /// Данные из ТСД по партиям
    /// </summary>
    public class TCD_LOT_DATA : ITableEditorItem
    {
        /// <summary>
        /// Штрихкод
        /// </summary>
        private string barcode;

        /// <summary>
        /// Штрихкод 1С кода
        /// </summary>
        private string code_1C;

        /// <summary>
        /// Количество
        /// </summary>
        private int quantity;

        /// <summary>
        /// Глобальный код партиии
        /// </summary>
        private Guid idLotGlobal;

        /// <summary>
        /// Код партии
        /// </summary>
        private long idLot;

        /// <summary>
        /// Код товара
        /// </summary>
        private long idGoods;

        /// <summary>
        /// Наименовшание товара
        /// </summary>
        private string goodsName;

        /// <summary>
        /// Наименование партии
        /// </summary>
        private string lotName;

        /// <summary>
        /// Цена (текущая)
        /// </summary>
        private decimal price;

        /// <summary>
        /// Код фасовки
        /// </summary>
        private long id_scaling_ratio;

        /// <summary>
        /// Коэффициент фасовки
        /// </summary>
        private int denominator;

        /// <summary>
        /// Коэффициент фасовки (из Штрихкода) - должен совпадать с ненулевым значением КОЭФФИЦИЕНТ_ФАСОВКИ
        /// </summary>
        private int sr_denominator;

		/// <summary>
		/// Ошибка ввода
		/// </summary>
		private string error;

		/// <summary>
		/// Признак ошибки
		/// </summary>
		private int error_num;

		/// <summary>
		/// Штрихкод КИЗ
		/// </summary>
		private string code;

		/// <summary>
		/// Строка доступна для редактирования
		/// </summary>
		private bool enabled;

		/// <summary>
		/// Штрихкод КИЗ
		/// </summary>
		[TableField]
		public string CODE
		{
			get { return code; }
			set { code = value; }
		}

		/// <summary>
		/// Признак ошибки
		/// </summary>
		[TableField]
		public int ERROR_NUM
		{
			get { return error_num; }
			set { error_num = value; }
		}

		/// <summary>
		/// Ошибка ввода
		/// </summary>
		[TableField]
		public string ERROR
		{
			get { return error; }
			set 
			{ 
				// Any non-empty error text locks the row from editing; clearing it unlocks the
				// row.
				error = value;
				if (!String.IsNullOrEmpty(error))
				{
					enabled = false;
				}
				else
				{
					enabled = true;
				}
			}
		}

        /// <summary>
        /// Штрихкод 1С кода
        /// </summary>
        [TableField]
        public string CODE_1C
        {
            get { return code_1C; }
            set { code_1C = value; }
        }

        /// <summary>
        /// Коэффициент фасовки
        /// </summary>
        [TableField]
        public int DENOMINATOR
        {
            get { return denominator; }
            set { denominator = value; }
        }

        /// <summary>
        /// Штрихкод
        /// </summary>
        [TableField]
        public string BARCODE
        {
            get { return barcode; }
            set { barcode = value; }
        }
        
        /// <summary>
        /// Количество
        /// </summary>
        [TableField]
        public int QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Глобальный код партиии
        /// </summary>
        [TableField]
        public Guid ID_LOT_GLOBAL
        {
            get { return idLotGlobal; }
            set { idLotGlobal = value; }
        }

        /// <summary>
        /// Код товара
        /// </summary>
        [TableField]
        public long ID_GOODS
        {
            get { return idGoods; }
            set { idGoods = value; }
        }

        /// <summary>
        /// Наименовшание товара
        /// </summary>
        [TableField]
        public string GOODS_NAME
        {
            get { return goodsName; }
            set { goodsName = value; }
        }

        /// <summary>
        /// Наименование партии
        /// </summary>
        [TableField]
        public string LOT_NAME
        {
            get { return lotName; }
            set { lotName = value; }
        }

        /// <summary>
        /// Код партии
        /// </summary>
        [TableField]
        public long ID_LOT
        {
            get { return idLot; }
            set { idLot = value; }
        }

        /// <summary>
        /// Цена (текущая)
        /// </summary>
        [TableField]
        public decimal PRICE
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// Код фасовки
        /// </summary>
        [TableField]
        public long ID_SCALING_RATIO
        {
            get { return id_scaling_ratio; }
            set { id_scaling_ratio = value; }
        }
        
        /// <summary>
        /// Коэффициент фасовки (из Штрихкода) - должен совпадать с ненулевым значением КОЭФФИЦИЕНТ_ФАСОВКИ
        /// </summary>
        [TableField]
        public int SR_DENOMINATOR
        {
            get { return sr_denominator; }
            set { sr_denominator = value; }
        }

		/// <summary>
		/// Строка доступна для редактирования
		/// </summary>
		public bool ENABLED
		{
			get { return enabled; }
			set { enabled = value; }
		}

        /// <summary>
        /// Метод перегенерации данных в виде Xml
        /// </summary>
        /// <param name="root">Основной узел в XML (может быть пустым)</param>
        public void ToXml(System.Xml.XmlNode root)
        {
            // Null barcode, zero quantity, zero goods id and zero scaling-ratio id are left out of
            // the XML; the other fields are always written, even when zero or null.
            if (BARCODE != null)
            {
                Utils.AddNode(root, "BARCODE", BARCODE);
            }
            if (QUANTITY != 0)
            {
                Utils.AddNode(root, "QUANTITY", (long)QUANTITY);
            }
            Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            if (ID_GOODS != 0)
            {
                Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            }
            Utils.AddNode(root, "GOODS_NAME", GOODS_NAME);
            Utils.AddNode(root, "LOT_NAME", LOT_NAME);
            Utils.AddNode(root, "ID_LOT", ID_LOT);
            Utils.AddNode(root, "PRICE", PRICE);
            if (ID_SCALING_RATIO != 0)
            {
                Utils.AddNode(root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
            }
            Utils.AddNode(root, "CODE_1C", CODE_1C);
            Utils.AddNode(root, "DENOMINATOR", (long)DENOMINATOR);
            Utils.AddNode(root, "SR_DENOMINATOR", (long)SR_DENOMINATOR);
        }

		/// <summary>
		/// Метод сравнения с другим документом
		/// </summary>
		/// <param name="obj">Объект для сравнения</param>
		/// <returns>True - если идентичны</returns>
		public override bool Equals(object obj)
		{
			var td = obj as TCD_LOT_DATA;
			if (td == null)
			{
				return false;
			}
			// Names, ERROR, CODE, SR_DENOMINATOR and ENABLED do not take part in equality.
			return BARCODE == td.BARCODE &&
					QUANTITY == td.QUANTITY &&
					ID_LOT_GLOBAL == td.ID_LOT_GLOBAL &&
					ID_GOODS == td.ID_GOODS &&
					PRICE == td.PRICE &&
					ID_SCALING_RATIO == td.ID_SCALING_RATIO &&
					CODE_1C == td.CODE_1C &&
					DENOMINATOR == td.DENOMINATOR;
		}

		/// <summary>
		/// Возвращает хэш
		/// </summary>
		/// <returns>хэш код объекта</returns>
		public override int GetHashCode()
		{
			// The hash is built from the same fields that take part in Equals.
			unchecked
			{
				int hash = 17;
				hash = hash * 31 + (BARCODE != null ? BARCODE.GetHashCode() : 0);
				hash = hash * 31 + QUANTITY.GetHashCode();
				hash = hash * 31 + ID_LOT_GLOBAL.GetHashCode();
				hash = hash * 31 + ID_GOODS.GetHashCode();
				hash = hash * 31 + PRICE.GetHashCode();
				hash = hash * 31 + ID_SCALING_RATIO.GetHashCode();
				hash = hash * 31 + (CODE_1C != null ? CODE_1C.GetHashCode() : 0);
				hash = hash * 31 + DENOMINATOR.GetHashCode();
				return hash;
			}
		}
    }
}
