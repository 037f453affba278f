/*
 * Data access for stores and stock. Stores are listed and loaded through DALCBase, which is
 * constructed with the STORE type and the names "STORE" and "MV_STORE". Ad hoc SQL finds the
 * default store, stock remains and goods movement. Remains queries build their filter with
 * SqlHelper.AddWhereClause and turn rows into STOCK_RECORD_DETAIL objects through
 * SqlHelper.GetTypedObjectList, while the other two queries go through Utils with the configured
 * connection string.
 */
using System.Collections;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.Common.Params;
using ralraRex.Common;
using System.Data;
using ralraRex.BusinessObjects.Store;

namespace ralraRex.Server.Core
{
	public class StoreDALC : DALCBase 
	{
		public StoreDALC() : base(typeof (STORE), "STORE", "MV_STORE")
	    {		    
			base.mapper = new DALCBase.LowerMapper();
		}

        public IList GetStoreList()
        {
            // No filter parameters are passed; the cast selects the IParamSet overload of Load.
            return Load((IParamSet)null);
        }

        public long GetDefaultStoreId()
        {
            string strSql = @"SELECT ID_STORE FROM STORE WHERE MNEMOCODE = 'DEFAULT_STORE'";
            string val = Utils.ExecuteScalar(ConfigSystem.Configuration.ConnectionString, strSql);
            // The scalar comes back as a string and is converted by Utils.GetLong. What happens
            // when no DEFAULT_STORE row exists depends on those helpers.
            return Utils.GetLong(val);
        }


        /// <summary>
        /// long.MinValue in an id means no filter on that column, and showNotNullRemain adds
        /// REMAINS &lt;&gt; 0. Example: goodId 5, storeId long.MinValue, contractorId 7 and false
        /// give " WHERE ID_GOODS = 5 AND ID_CONTRACTOR = 7". With every filter off, all
        /// MV_STOCK_DETAIL rows come back ordered by INVOICE_DATE.
        /// </summary>
        public IList GetGoodsRemains(long goodId, long storeId, long contractorId, bool showNotNullRemain)
        {
            string whereClause = SqlHelper.AddWhereClause(string.Empty, new object[] { 
                new object[] { goodId != long.MinValue, "ID_GOODS = " + goodId.ToString() }, 
                new object[] { storeId != long.MinValue, "ID_STORE = " + storeId.ToString() }, 
                new object[] { contractorId != long.MinValue, "ID_CONTRACTOR = " + contractorId.ToString() },
                new object[] { showNotNullRemain, "REMAINS <> 0" } });

            string strSql = string.Format(
@"SELECT * FROM MV_STOCK_DETAIL {0} ORDER BY INVOICE_DATE", whereClause);
                                                    
            return SqlHelper.GetTypedObjectList(typeof(STOCK_RECORD_DETAIL), strSql);
        }

        public DataSet GetGoodsMovement(long storeId, long goodsId, long lotId)
        {
            // Используем метод Utils.Execute
            string sqlText = string.Format(
                @"EXEC USP_STORE_MOVEMENT @ID_STORE = {0}, @ID_GOODS = {1}, @ID_LOT = {2}", storeId, goodsId, lotId);

            // The ids are formatted straight into the EXEC text with no sentinel handling, so
            // long.MinValue is passed to the procedure as a number.
            DataSet result = Utils.Execute(ConfigSystem.Configuration.ConnectionString, sqlText);
            return result;
        }


        /// <summary>
        /// Возвращает коллекцию STOREов по ID_CONTRACTOR'у
        /// </summary>
        public IList GetStoreListByIdContractor(long ID_CONTRACTOR)
        {
            // Filters the Load on a single ID_CONTRACTOR parameter.
            ParamSet paramSet = new ParamSet("ID_CONTRACTOR", ID_CONTRACTOR);
            return Load(paramSet);
        }
    }
}
