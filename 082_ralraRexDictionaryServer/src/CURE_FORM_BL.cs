/*
 * Serves read-only lookups of CURE_FORM records. The business-logic class passes a filter string
 * down to its DALC. The DALC runs the USP_CURE_FORM_LIST stored procedure and turns each row of
 * the first result table into a CURE_FORM object. GetRow builds an ID filter from the id and takes
 * the first object of that list. An empty result set reaches callers as null rather than as an
 * empty list, so callers check for null before reading Count.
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
	/// Бизнес логика CURE_FORM 
	/// </summary>
	[SecurityPluginBaseWrapper(typeof (CURE_FORM_BL))]
	[DisplayNameEx("Лекарственные формы")]
	public class CURE_FORM_BL : BusinessLogicBase, ralraRex.Interfaces.IDictionaryBL
	{
        /// <summary>
        /// Exposes this class's DALC to the base class through the DALCBase type.
        /// </summary>
        public override DALCBase mainDALC { get { return dalc; } }
		/// <summary>
		/// dalc
		/// </summary>
		private CURE_FORM_DALC dalc = new CURE_FORM_DALC();
		/// <summary>
		/// Список записей CURE_FORM
		/// </summary>
		/// <returns>Список записей</returns>
        [OperationSecurityType(OperationSecurityTypes.Load)]
		public ArrayList List(string filter)
		{
			// Passes the DALC result straight through, so a filter that matches no rows returns
			// null, not an empty list.
			ArrayList list = (ArrayList)dalc.List(filter);
			return list;
		}

        [OperationSecurityType(OperationSecurityTypes.Load)]
        public CURE_FORM GetRow(long itemId)
        {
            // For itemId 42 the filter sent is "ID_CURE_FORM = 42". The cast also succeeds when
            // the DALC returns null, which the next check handles.
            ArrayList list = (ArrayList)dalc.List("ID_CURE_FORM = " + itemId.ToString());
            if (list != null && list.Count > 0)
            {
                CURE_FORM obj = list[0] as CURE_FORM;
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
        public long Save(CURE_FORM item) 
        {
            return Int64.MinValue;
        }

    }

	#endregion

	#region DALC

	/// <summary>
	/// Класс DALC для CURE_FORM 
	/// </summary>
	public class CURE_FORM_DALC : DALCBase
	{
		public CURE_FORM_DALC() : base (typeof(CURE_FORM), "CURE_FORM", "CURE_FORM")
		{
			mapper = new DALCBase.LowerMapper();
		}
		/// <summary>
		/// Список записей
		/// </summary>
		public IList List(string filter)
		{
			SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_CURE_FORM_LIST");
			DbProvider.OpenConnection(cmd.Connection);

			try
			{
				DalcUtils.AddParameterIn(cmd, "@filter", SqlDbType.VarChar, filter.GetString());
				cmd.CommandType = CommandType.StoredProcedure;

				DataSet ds = new DataSet();
				SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				adapter.Fill(ds);
				ArrayList retval = new ArrayList();
				foreach(DataRow row in ds.Tables[0].Rows)
				{
					retval.Add(new CURE_FORM(row));
				}
				// Turns an empty result into null, which is why GetRow tests for null before
				// Count.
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
				// Runs after both the return and the rethrow, so the connection opened before the
				// try is closed on every path.
				DbProvider.CloseConnection(cmd.Connection);
			}
			// Not reached: the try block either returns or rethrows its exception to the caller.
			return null;
		}

		
	}
	#endregion
}
