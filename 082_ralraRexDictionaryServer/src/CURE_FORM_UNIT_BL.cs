/*
 * Provides read-only lookups of CURE_FORM_UNIT records, the units used with cure forms. A filter
 * string travels from the business-logic class to its DALC, and the DALC passes it to the
 * USP_CURE_FORM_UNIT_LIST stored procedure. The DALC builds one CURE_FORM_UNIT per row of the
 * first result table. GetRow narrows the same call to a single id and keeps the first match. When
 * nothing matches, the DALC answers null instead of an empty list, and every caller shown checks
 * for that.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.Interfaces.DAO;

namespace ralraRex.Dictionary.Server
{
	#region BL

	/// <summary>
	/// Бизнес логика CURE_FORM_UNIT 
	/// </summary>
	[SecurityPluginBaseWrapper(typeof (CURE_FORM_BL))]
	[DisplayNameEx("Единицы измерения лекарственных форм")]
	public class CURE_FORM_UNIT_BL : BusinessLogicBase, ralraRex.Interfaces.IDictionaryBL
	{
        /// <summary>
        /// Lets the base class reach this class's DALC as a DALCBase.
        /// </summary>
        public override DALCBase mainDALC { get { return dalc; } }
		/// <summary>
		/// dalc
		/// </summary>
		private CURE_FORM_UNIT_DALC dalc = new CURE_FORM_UNIT_DALC();
		/// <summary>
		/// Список записей 
		/// </summary>
		/// <returns>Список записей</returns>
        [OperationSecurityType(OperationSecurityTypes.Load)]
		public ArrayList List(string filter)
		{
			// A null here means the procedure returned no rows, because the DALC replaces an empty
			// list with null.
			ArrayList list = (ArrayList)dalc.List(filter);
			return list;
		}

        [OperationSecurityType(OperationSecurityTypes.Load)]
		public CURE_FORM_UNIT GetRow(long itemId) 
		{
            // Builds a filter such as "ID_CURE_FORM_UNIT = 7" for itemId 7 and relies on the list
            // procedure to apply it.
            ArrayList list = (ArrayList)dalc.List("ID_CURE_FORM_UNIT = " + itemId.ToString());
            if (list != null && list.Count > 0)
            {
                CURE_FORM_UNIT obj = list[0] as CURE_FORM_UNIT;
                return obj;
            }
            else
            {
                return null;
            }
		}

        [OperationSecurityType(OperationSecurityTypes.Load)]
        public DomainObject Load(long itemId)
        {
            return null;
        }

        [OperationSecurityType(OperationSecurityTypes.Update)]
        public void Delete(long itemId, bool deleting) { }

        [OperationSecurityType(OperationSecurityTypes.Update)]
        public long Save(CURE_FORM_UNIT item) 
        {
            return Int64.MinValue;
        }

	}

	#endregion

	#region DALC

	/// <summary>
	/// Класс DALC для единиц измерения лекарственных форм CURE_FORM_UNIT 
	/// </summary>
	public class CURE_FORM_UNIT_DALC : DALCBase
	{
		public CURE_FORM_UNIT_DALC() : base (typeof(CURE_FORM_UNIT), "CURE_FORM_UNIT", "CURE_FORM_UNIT")
		{
			mapper = new DALCBase.LowerMapper();
		}
		/// <summary>
		/// Список записей
		/// </summary>
		public IList List(string filter)
		{
			SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_CURE_FORM_UNIT_LIST");
			// The connection is opened before the try, and the matching close sits in the finally
			// block below, so every exit closes it.
			DbProvider.OpenConnection(cmd.Connection);

			try
			{
				DalcUtils.AddParameterIn(cmd, "@filter", SqlDbType.VarChar, filter.GetString());
				cmd.CommandType = CommandType.StoredProcedure;

				DataSet ds = new DataSet();
				SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				adapter.Fill(ds);
				ArrayList retval = new ArrayList();
				// Only the first table of the DataSet is read; each of its rows becomes one
				// CURE_FORM_UNIT object.
				foreach(DataRow row in ds.Tables[0].Rows)
				{
					retval.Add(new CURE_FORM_UNIT(row));
				}
				// Callers see no rows as null, never as a list with Count 0.
				if (retval.Count == 0)
					retval = null;
				return retval;
			}
			catch
			{
				throw;
			}
			finally
			{
				DbProvider.CloseConnection(cmd.Connection);
			}
			// Not reached: every path through the try block returns or throws.
			return null;
		}
	}
	#endregion
}
