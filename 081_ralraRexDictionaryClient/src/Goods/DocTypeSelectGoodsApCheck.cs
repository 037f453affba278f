/*
 * Reads the assortment-plan warn level for a document type from a database scalar function.
 */
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;
using System.Data;
using ralraRex.Dictionary.Server;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Goods
{
    public class DocTypeSelectGoodsApCheck
    {
        public static DocTypeSelectGoodsApCheckWarnLevel GetWarnLevel(DocTypeSelectGoods docType)
        {
            var res = CustomDataService.ExecText(
                @"SELECT DBO.FN_DOC_TYPE_SELECT_GOODS_AP_CHECK_WARN_LEVEL(@DOC_TYPE)",
                    CustomDataService.CreateSqlParameter("@DOC_TYPE", SqlDbType.VarChar, DocTypeSelectGoodsDescription.ToCode(docType)))
                .AsScalar();
            // No value or a NULL result means no check.
            if (res == null || res == System.DBNull.Value)
                return DocTypeSelectGoodsApCheckWarnLevel.None;
            
            // The integer is cast without a range check, so a value with no named member passes
            // through unchanged.
            return (DocTypeSelectGoodsApCheckWarnLevel) Utils.GetInt(res);
        }
    }
}
