/*
 * Runs two stored procedures through a DataService_BL built in the constructor, using either its
 * default setup or a given connection string. ExecQuery sends a condition text and reports whether
 * the first result cell equals 1, and SaveGoodsBarcode sends a goods id with its barcode text.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Server
{
    /// <summary>
    /// 发票明细 - 服务器端业务逻辑处理
    /// </summary>
    public class INVOICE_ITEM_BL
    {
        DataService_BL bl;

        /// <summary>
        /// 发票明细 - 服务器端业务逻辑处理 - 构造函数 #1
        /// </summary>
        public INVOICE_ITEM_BL()
        {

            this.bl = new DataService_BL();
        }

        /// <summary>
        /// 发票明细 - 服务器端业务逻辑处理 - 构造函数 - 带数据库连接字符串 #2
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        public INVOICE_ITEM_BL(string connectionString)
        {
            this.bl = new DataService_BL(connectionString);
        }

        public bool ExecQuery(string command)
        {
           // Doubling quotes keeps the text inside the quoted literal, so O'K is sent as 'O''K'; a
           // null command formats as an empty literal.
           string quotedCommand = command == null ? null : command.Replace("'", "''");
           using (DataSet ds = this.bl.Execute(string.Format("USP_GET_CONDITION_RESULT '{0}'", quotedCommand)))
           {
               if (ds.Tables[0].Rows.Count == 0)
               {
                   return false;
               }

               // Unboxing to int needs the cell to hold an int, so a DBNull or any other type
               // throws.
               return (int)ds.Tables[0].Rows[0][0] == 1;
           }

        }

        public void SaveGoodsBarcode(long idGoods, string text)
        {
            // Ids of zero or below return without calling the database.
            if (idGoods <= 0)
            {
                return;
            }
            string safeText = text == null ? null : text.Replace("'", "''");
            using (DataSet ds = this.bl.Execute(string.Format("USP_INVOICE_ITEM_BAR_CODE_SAVE {0}, '{1}'", idGoods, safeText)))
            {
                
            }


        }
    }
}
