/*
 * Supplies enumeration values, which are grouped by EEnumerationGroup, from the
 * USP_ENUMERATION_VALUE_LIST and USP_ENUMERATION_VALUE_LOAD stored procedures. The DALC opens its
 * own connection for each call from the configured connection string. It turns the reader into
 * objects with LoadUniversal while that connection is still open. The static GetValues keeps
 * per-group lists in a shared Cache and, on a miss, fetches them through the BL that BLProvider
 * returns. Load and GetRow both rely on the single-item procedure and return null when it yields
 * no row.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
	#region BL

    /// <summary>
    /// Бизнес логика ENUMERATION_VALUE 
    /// </summary>
    [BLCategoryAttribute("Системные"), DisplayNameEx("Значение перечисления")]
    public class ENUMERATION_VALUE_BL : BusinessLogicBase, IDictionaryBL, IEnumerationValue_BL
    {
        public override DALCBase mainDALC { get { return dalc; } }
        /// <summary>
		/// dalc
		/// </summary>
		private ENUMERATION_VALUE_DALC dalc = new ENUMERATION_VALUE_DALC();

        /// <summary>
        /// This is the only overload that takes a group; the DALC converts the group to a numeric
        /// id before it queries.
        /// </summary>
        public ArrayList List(EEnumerationGroup group)
        {
            return dalc.List(group);
        }

		/// <summary>
		/// Список записей ENUMERATION_VALUE
		/// </summary>
		/// <returns>Список записей</returns>
		public ArrayList List(string filter)
		{
            // The literal -1 binds to the DALC's long overload, because only a literal 0 converts
            // implicitly to an enum. As a result, -1 is sent as @ID_ENUMERATION and the filter is
            // ignored.
            ArrayList list = (ArrayList)dalc.List(-1);
			return list;
        }

        /// <summary>
        /// Возвращает из кэша значения перечисления соответствующие выбранной группе
        /// </summary>
        /// <param name="group">Группа перечисления</param>
        /// <returns>Значения перечисления</returns>
        public static ArrayList GetValues(EEnumerationGroup group)
        {
            // The group's name is the cache key, so each group has its own slot in the table.
            string key = group.ToString();
            Hashtable table = cache.GetObject() as Hashtable;
            if ((table == null) || (table[key] == null))
            {
                // On a miss the list comes through the IEnumerationValue_BL instance that
                // BLProvider returns. A new Hashtable holding only this group is then stored in
                // the cache.
                IEnumerationValue_BL dbTable = (IEnumerationValue_BL)BLProvider.Instance.GetBL(typeof(ENUMERATION_VALUE_BL));
                ArrayList gList = dbTable.List(group);
                table = new Hashtable();
                table[key] = gList;
                cache.AddObject(table);
            }

            // If the fetched list was null, the slot stays null, so the next call for that group
            // misses and queries again.
            return table[key] as ArrayList;
        }

        public ENUMERATION_VALUE GetRow(long itemId) 
		{
			ArrayList list = new ArrayList();
			ENUMERATION_VALUE loaded = dalc.Load(itemId);
			if (loaded != null)
				list.Add(loaded);
            // No null check is needed here because the list is created above;
            // an empty result gives null from GetRow.
            if (list.Count > 0)
            {
                ENUMERATION_VALUE obj = list[0] as ENUMERATION_VALUE;
                return obj;
            }
            else
            {
                return null;
            }
		}

        public void Delete(long itemId, bool deleting) {  }


        public DomainObject Load(long itemId)
        {
            ENUMERATION_VALUE row = dalc.Load(itemId);
            return row;
        }
        /// <summary>
        /// Because this field is static, every ENUMERATION_VALUE_BL instance and GetValues share
        /// one cache.
        /// </summary>
        static Cache cache = new Cache();
	}

	#endregion

	#region DALC

	/// <summary>
	/// Класс DALC для ENUMERATION_VALUE 
	/// </summary>
	public class ENUMERATION_VALUE_DALC : DALCBase
	{
        #region  Constructors
        /// <summary>
		/// Расширенный конструктор
		/// </summary>
		public ENUMERATION_VALUE_DALC() : base (typeof(ENUMERATION_VALUE), "ENUMERATION_VALUE", "MV_ENUMERATION_VALUE")
		{
			mapper = new DALCBase.LowerMapper();
		}

        #endregion
        public ArrayList List(EEnumerationGroup group)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                long id_item = EEnumerationGroupConvert.GetValue(group);
                conn.Open();
                SqlCommand cmd = new SqlCommand("USP_ENUMERATION_VALUE_LIST", conn);
                DalcUtils.AddParameterIn(cmd, "@ID_ENUMERATION", SqlDbType.BigInt, id_item);
                cmd.CommandType = CommandType.StoredProcedure;

                SqlDataReader rdr = cmd.ExecuteReader();

                // LoadUniversal has to read the reader inside the using block, because disposing
                // the connection at the end of the block closes it.
                return (ArrayList)LoadUniversal(rdr);
            }
        }

        /// <summary>
        /// Список записей
        /// </summary>
        public IList List(long id_item)
		{
			using(SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{
				conn.Open();
				SqlCommand cmd = new SqlCommand("USP_ENUMERATION_VALUE_LIST",  conn);
				DalcUtils.AddParameterIn(cmd, "@ID_ENUMERATION", SqlDbType.BigInt, id_item);
				cmd.CommandType=CommandType.StoredProcedure;

				SqlDataReader rdr = cmd.ExecuteReader();
			
				return LoadUniversal(rdr);
			}
		}

        public ENUMERATION_VALUE Load(long itemId)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("USP_ENUMERATION_VALUE_LOAD", conn);
                DalcUtils.AddParameterIn(cmd, "@itemId", SqlDbType.BigInt, itemId);
                cmd.CommandType = CommandType.StoredProcedure;

                SqlDataReader rdr = cmd.ExecuteReader();

                IList list = LoadUniversal(rdr);
                // Only the first row is returned, and an id with no row gives null.
                if (list.Count > 0)
                {
                    return list[0] as ENUMERATION_VALUE;
                }
                else
                {
                    return null;
                }
            }
        }
    }

	#endregion
}
