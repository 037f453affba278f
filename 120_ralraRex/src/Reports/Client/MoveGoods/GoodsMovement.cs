/*
 * Holds report records for goods movement. GOODS_MOVEMENT is a flat record of one movement line:
 * document, operation date, quantities, supplier and sale prices, store and contractor. Each of
 * its properties carries DataProperty and reads or writes a private field or an auto-property,
 * with no checks. GOODS_MOVEMENT_STORE pairs a store id and name with a contractor name and
 * formats them together for display.
 */
using System;
using ralraRex.MetaData.Server;


namespace ralraRex.Reports.Client.MoveGoods
{
	/// <summary>
	/// An unset value keeps its type default: 0 for numbers, false for IS_DOC_RES, null for strings
	/// and DateTime.MinValue for DATE_OP.
	/// </summary>
	public class GOODS_MOVEMENT
	{

        #region Fields
        private long id;

		private long parent_id;

		private string doc_type;

		private string doc_number;

		/// <summary>
		/// The ratio is kept as text, while SCALING_MULTIPLIER is a decimal; nothing in this class
		/// converts between the two.
		/// </summary>
		private string scaling_ratio;

		private DateTime date_op;

		/// <summary>
		/// The four quantity fields are set on their own; the class does not make QTY_MOVE agree
		/// with the added, subtracted or reserved amounts.
		/// </summary>
		private decimal qty_move;
        private decimal quantity_add;
        private decimal quantity_sub;
        private decimal quantity_res;

        private string supplier;
        private bool is_doc_res;
        private decimal price_sup;
        private decimal price_sal;

        private decimal adprice;

        private string store_name;
        private decimal scaling_multiplier;
        private string code_op;
        private long id_store;

        #endregion

        #region Properties 
        [DataProperty]
        public string SUPPLIER { get { return supplier; } set { supplier = value; } }
        [DataProperty]
        public decimal QUANTITY_ADD { get { return quantity_add; } set { quantity_add = value; } }
        [DataProperty]
        public decimal QUANTITY_SUB { get { return quantity_sub; } set { quantity_sub = value; } }
        [DataProperty]
        public decimal QUANTITY_RES { get { return quantity_res; } set { quantity_res = value; } }

        [DataProperty]
        public decimal ADPRICE { get { return adprice; } set { adprice = value; } }

        [DataProperty]
        public decimal SCALING_MULTIPLIER { get { return scaling_multiplier; } set { scaling_multiplier = value; } }

        [DataProperty]
        public string STORE_NAME { get { return store_name; } set { store_name = value; } }

        [DataProperty]
        public decimal PRICE_SUP { get { return price_sup; } set { price_sup = value; } }

        [DataProperty]
        public decimal PRICE_SAL { get { return price_sal; } set { price_sal = value; } }
        [DataProperty]
        public long ID {
			get {
				return id;
			}
			set {
				id = value;
			}
		}
        
        [DataProperty]
        public long PARENT_ID {
			get {
				return parent_id;
			}
			set {
				parent_id = value;
			}
		}
        
        [DataProperty]
        public string DOC_TYPE {
			get {
				return doc_type;
			}
			set {
				doc_type = value;
			}
		}

        [DataProperty]
        public string SCALING_RATIO
        {
            get {
				return scaling_ratio;
			}
			set {
				scaling_ratio = value;
			}
		}

        [DataProperty]
        public string DOC_NUMBER {
			get {
				return doc_number;
			}
			set {
				doc_number = value;
			}
		}
        
        [DataProperty]
        public DateTime DATE_OP {
			get {
				return date_op;
			}
			set {
				date_op = value;
			}
		}
        
        [DataProperty]
        public decimal QTY_MOVE {
			get {
				return qty_move;
			}
			set {
				qty_move = value;
			}
		}
        
        [DataProperty]
        public string  CODE_OP {
			get {
				return code_op;
			}
			set {
				code_op = value;
			}
		}
        
        [DataProperty]
        public long ID_STORE {
			get {
				return id_store;
			}
			set {
				id_store = value;
			}
		}
        
        [DataProperty]
        public bool IS_DOC_RES {
			get {
				return is_doc_res;
			}
			set {
				is_doc_res = value;
			}
		}

        /// <summary>
        /// These three properties have no explicit backing field but behave like the field-backed
        /// ones above.
        /// </summary>
        [DataProperty]
        public string INTERNAL_BARCODE
        {
            get;
            set;
        }

        [DataProperty]
        public decimal PRICE_SUP_WO_VAT
        {
            get;
            set;
        }

        [DataProperty]
        public string CONTRACTOR_TO_NAME
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Расплыв хранилища и Контрагента.
    /// </summary>
    internal class GOODS_MOVEMENT_STORE
    {
        #region Поля

        private string contractor_name;

        #endregion

        #region Свойства

        public string CONTRACTOR_NAME
        {
            get { return contractor_name; }
            set { contractor_name = value; }
        }

        /// <summary>
        /// Each property below reads and writes its field directly, so changes through a
        /// constructor and through a setter are the same.
        /// </summary>
        private long id_store;

        public long ID_STORE
        {
            get
            {
                return id_store;
            }
            set
            {
                id_store = value;
            }
        }

        private string name;

        public string NAME
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        #endregion

        #region Переопределение объекта

        /// <summary>
        /// With CONTRACTOR_NAME "Alpha" and NAME "Main" this gives "Alpha (Main)". A null
        /// contractor gives " (Main)", because string.Format renders a null argument as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", this.CONTRACTOR_NAME, this.NAME);
        }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Leaves id_store at 0 and both names null, so ToString returns " ()" until the properties
        /// are set.
        /// </summary>
        public GOODS_MOVEMENT_STORE()
        {
        }

        /// <summary>
        /// Sets only the store id and name; CONTRACTOR_NAME stays null until assigned through its
        /// setter.
        /// </summary>
        public GOODS_MOVEMENT_STORE(
            long id,
            string name)
        {
            this.id_store = id;
            this.name = name;
        }

        #endregion
    }
}
