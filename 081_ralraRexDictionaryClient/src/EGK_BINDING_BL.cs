/*
 * Lists goods with their EGK bindings and binds or unbinds them by building EXEC statements for
 * three stored procedures as text. One DataService_BL runs them, and the list loader shares that
 * instance.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Dictionary.Client
{
    public class EGK_BINDING_BL : ServerComponent
    {
        DataService_BL dataService;
        SqlLoader<EGK_BINDING> loader;
        public EGK_BINDING_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<EGK_BINDING>(dataService);
        }

        public List<EGK_BINDING> ListGoods(long idStore, bool noEgkCode, bool onlyRemains, string szGoodsName)
        {
            // Booleans become 1 or 0, and a trailing % is appended to the name, so "Aspirin"
            // reaches @S as 'Aspirin%'. Each apostrophe in the name is rewritten to end the
            // literal, add CHAR(39) and reopen it. A null name throws here.
            string sql = string.Format("DECLARE @S VARCHAR(256) SELECT @S = '{3}' EXEC USP_EGK_BINDING_LIST {0} , {1} , {2} , @S", idStore, noEgkCode?1:0, onlyRemains?1:0, szGoodsName.Replace("'", "' + CHAR(39) + '")+"%");
            DataSet ds = dataService.Execute(sql);
            return loader.GetList(ds.Tables[0]);
        }

        public void Bind(long nIdGoods, long nIdEgkOld, long nIdEgkNew)
        {
            string sql = string.Format("EXEC USP_EGK_BINDING_BIND {0} , {1} , {2}", nIdGoods, nIdEgkOld, nIdEgkNew);
            dataService.Execute(sql);
        }

        public void UnBind(long nIdGoods, long nIdEgk)
        {
            string sql = string.Format("EXEC USP_EGK_BINDING_UNBIND {0} , {1}", nIdGoods, nIdEgk);
            dataService.Execute(sql);
        }
    }
}
