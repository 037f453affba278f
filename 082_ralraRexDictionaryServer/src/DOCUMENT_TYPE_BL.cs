/*
 * Reads document types through DALCBase's generic loading rather than through a dedicated
 * procedure. The DALC maps DOCUMENT_TYPE onto TABLE_DATA. List loads with an empty parameter set,
 * and Load asks for the row whose ID_TABLE_DATA equals the given id.
 */
using System;
using System.Collections;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.Common.Params;


namespace ralraRex.Dictionary.Server
{
    #region BL
	/// <summary>
	/// Бизнес логика document
	/// </summary>
	[SecurityPluginBaseWrapper(typeof(DOCUMENT_TYPE_BL)), DisplayNameEx("Тип документов")]
    public class DOCUMENT_TYPE_BL : BusinessLogicBase, ralraRex.Interfaces.IDictionaryBL
	{
        public override DALCBase mainDALC { get { return dalc; } }
		/// <summary>
		/// dalc
		/// </summary>
		private DOCUMENT_TYPE_DALC dalc = new DOCUMENT_TYPE_DALC();
		/// <summary>
		/// Возвращает список записей
		/// </summary>
		[OperationSecurityType(OperationSecurityTypes.Load)]
		public ArrayList List(string filter)
		{
			// The filter argument is not used; dalc.List always loads with an empty ParamSet.
			ArrayList list = (ArrayList)dalc.List();
			return list;
		}

		/// <summary>
		/// Deletion is refused for any id by throwing NotSupportedException.
		/// </summary>
		public void Delete(long itemId, bool deleting) { throw new NotSupportedException(); }

        public DomainObject Load(long itemId)
        {
            IList list = dalc.Load(new ParamSet("ID_TABLE_DATA", itemId));

            // Returns the first loaded object, or null when the load gives null or no rows.
            if (list != null && list.Count > 0)
            {
                return (DomainObject)list[0];
            }

            return null;
        }
	}
	#endregion

	#region DALC

	/// <summary>
	/// Класс DALC для DOCUMENT_TYPE
	/// </summary>
	public class DOCUMENT_TYPE_DALC : DALCBase
    {
        #region  Constructors
        /// <summary>
		/// Расширенный конструктор
		/// </summary>
		public DOCUMENT_TYPE_DALC()
            : base(typeof(DOCUMENT_TYPE), "TABLE_DATA", "TABLE_DATA")
        {
            mapper = new DALCBase.GoodMapper();
        }

        #endregion


        public IList List()
        {
            return LoadUniversal(new ParamSet());
        }
	}

	#endregion
}
