/*
 * Data access for the drug-post export. The type is bound to the DRUGPOST_EXPORT business object
 * with a GoodMapper. Its one method runs a stored procedure and formats the first row of its two
 * result sets, together with the current date and time, into a single semicolon-separated header
 * line.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;

namespace ralraRex.Export.PharmReferenceExport.BusinessLogic
{
    public class DRUGPOST_EXPORT_DALC : ralraRex.Common.DALCBase
    {
        public DRUGPOST_EXPORT_DALC() : base(typeof(DRUGPOST_EXPORT), "DRUGPOST_EXPORT", "MV_DRUGPOST_EXPORT")
        {
            mapper = new ralraRex.Common.DALCBase.GoodMapper();
        }

        /// <summary>
        /// Получить строку заголовок для создания частотного файла
        /// </summary>
        /// <returns>Строка</returns>
        public string GetDragpostExportHeader()
        {
            string szHeader = string.Empty;
            // The command comes from the provider by procedure name; SqlDataAdapter.Fill opens and
            // closes a closed connection on its own, so no explicit open is needed here.
            SqlCommand searchCmd = (SqlCommand)this.DbProvider.GetCommand("USP_GET_DRUGPOST_EXPORT_HEADER");
            using (SqlDataAdapter adapter = new SqlDataAdapter(searchCmd))
            {
                DataSet ds = new DataSet();
                // The procedure must return at least two result sets, each with at least one row,
                // or the row and table indexing below throws.
                adapter.Fill(ds);
                // Thirteen placeholders followed by trailing empty fields, so the line always has
                // the same field count whatever the values are.
                string szTemplate = "{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};{12};;;;;;;;;;;";// 13 элемнтов
                // Only row 0 is read; the sixth field comes from the COUNT column of the second
                // result set, and the date and time use the current culture's short formats.
                szHeader = string.Format(szTemplate, 
                    ds.Tables[0].Rows[0]["codId"], //1
                    System.DateTime.Now.ToShortDateString(),//2
                    System.DateTime.Now.ToShortTimeString(),//3
                    ds.Tables[0].Rows[0]["totalSum"],//4
                    ds.Tables[0].Rows[0]["totalCount"],//5
                    ds.Tables[1].Rows[0]["COUNT"],//6
                    ds.Tables[0].Rows[0]["codRecivedCount"],//7
                    ds.Tables[0].Rows[0]["codSendCount"],//8 
                    ds.Tables[0].Rows[0]["dirtyCount"],//9
                    ds.Tables[0].Rows[0]["peopleCount"],//10
                    ds.Tables[0].Rows[0]["doctorCount"],//11
                    ds.Tables[0].Rows[0]["goodsCount"],//12
                    ds.Tables[0].Rows[0]["lpuCount"]);//13

            }
            return szHeader;
        }
    }
}
