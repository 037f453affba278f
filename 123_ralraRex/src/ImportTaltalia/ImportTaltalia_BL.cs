/*
 * Runs a staged import by calling stored procedures. Each load method opens its own connection and
 * passes an init flag and an XML string to a LOAD procedure; by the parameter docs, that procedure
 * fills a temporary table. Save methods then run SAVE procedures and return their result sets as
 * DataSets. CheckRequireData and ClearTempData run the check and clear procedures through
 * DataService_BL, which also supplies the connection string for every method. No state is kept
 * between calls, so the caller decides the order of check, load, save and clear.
 */
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Diagnostics;
using System.Windows.Forms;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.ImportTaltalia
{
    /// <summary>
    /// 导入PROTEK数据服务
    /// </summary>
    public class ImportTaltalia_BL
    {
        /// <summary>
        /// 检查导入是否已经准备好（脚本和字段）
        /// </summary>
        public void CheckRequireData()
        {
            // The DataSet that Execute returns is discarded, so this call matters only for what
            // the procedure does in the database.
            DataService_BL bl = new DataService_BL();
            bl.Execute("EXEC IMP_TALTALIA_CHECK");
        }
        /// <summary>
        /// 生产商数据导入
        /// </summary>
        /// <param name="initTable">是否初始化临时表结构，<c!>true</c!>=创建/初始化临时表结构；<c!>false</c!>=不管理临时表结构</param>
        /// <param name="xmlData">传入的数据集，格式必须为：<br/>
        /// &lt;XMLDATA&gt;<br/>
        /// &lt;TMP_TALTALIA_PRODUCER&gt;<br/>
        /// &lt;CODE&gt;...&lt;/CODE&gt;<br/>
        /// &lt;ALIAS&gt;...&lt;/ALIAS&gt;<br/>
        /// &lt;NAME&gt;...&lt;/NAME&gt;<br/>
        /// &lt;ENG_NAME&gt;...&lt;/ENG_NAME&gt;<br/>
        /// &lt;BLEAGURE&gt;...&lt;/BLEAGURE&gt;<br/>
        /// &lt;PY_CODE&gt;...&lt;/PY_CODE&gt;<br/>
        /// &lt;EMAIL&gt;...&lt;/EMAIL&gt;<br/>
        /// &lt;WEBSITE&gt;...&lt;/WEBSITE&gt;<br/>
        /// &lt;ADDRESS&gt;...&lt;/ADDRESS&gt;<br/>
        /// &lt;POST_CODE&gt;...&lt;/POST_CODE&gt;<br/>
        /// &lt;TELEPHONE&gt;...&lt;/TELEPHONE&gt;<br/>
        /// &lt;TELEPHONE2&gt;...&lt;/TELEPHONE2&gt;<br/>
        /// &lt;FAX&gt;...&lt;/FAX&gt;<br/>
        /// &lt;CONTACT&gt;...&lt;/CONTACT&gt;<br/>
        /// &lt;INPUT_MAN&gt;...&lt;/INPUT_MAN&gt;<br/>
        /// &lt;INPUT_DATE&gt;...&lt;/INPUT_DATE&gt;<br/>
        /// &lt;/TMP_TALTALIA_PRODUCER&gt;<br/>
        /// &lt;TMP_TALTALIA_PRODUCER&gt;<br/>
        /// &lt;CODE&gt;...&lt;/CODE&gt;<br/>
        /// &lt;ALIAS&gt;...&lt;/ALIAS&gt;<br/>
        /// &lt;NAME&gt;...&lt;/NAME&gt;<br/>
        /// .......<br/>
        /// &lt;/TMP_TALTALIA_PRODUCER&gt;<br/>
        /// &lt;/XMLDATA&gt;<br/>
        /// </param>
        public void ProducerLoadData(bool initTable, string xmlData)
        {
            DataService_BL bl = new DataService_BL();
            // The using block closes the connection even when ExecuteNonQuery throws, so a failed
            // batch does not leak a connection.
            using (SqlConnection con = new SqlConnection(bl.ConnectionString))
            {
                con.Open();
                SqlCommandEx cmd = new SqlCommandEx("IMP_TALTALIA_PRODUCER_LOAD", con);
                // By the parameter doc, true makes the procedure create or reset the temporary
                // table structure, and false leaves the existing structure and its rows alone.
                cmd.AddParameterIn("@INIT", SqlDbType.Bit, initTable);
                // NText carries the whole XML document as Unicode text, so a large batch is not
                // cut to a fixed nvarchar length.
                cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData);
                // CommandType is set after the parameters but before execution; with
                // StoredProcedure the command text is treated as a procedure name and the
                // parameters are bound by name.
                cmd.CommandType = CommandType.StoredProcedure;
                // The procedure's result, if any, is not read; only an exception reports failure
                // to the caller.
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 生产商数据保存
        /// </summary>
        /// <returns>返回结果集</returns>
        public DataSet ProducerSaveData()
        {
            DataService_BL bl = new DataService_BL();
            // Unlike GoodsSaveData, this save goes through DataService_BL.Execute with an EXEC
            // batch, so no InfoMessage handler is attached and server PRINT output is not traced.
            DataSet ds = bl.Execute("EXEC IMP_TALTALIA_PRODUCER_SAVE");
            return ds;
        }

        /// <summary>
        /// 商品数据导入
        /// </summary>
        /// <param name="initTable">是否初始化临时表结构，<c!>true</c!>=创建/初始化临时表结构；<c!>false</c!>=不管理临时表结构</param>
        /// <param name="xmlData">
        /// 传入的数据集，格式必须为：<br/>
        /// &lt;XMLDATA&gt;<br/>
        /// &lt;TMP_TALTALIA_GOODS&gt;<br/>
        /// &lt;CODE&gt;...&lt;/CODE&gt;<br/>
        /// ......<br/>
        /// ......<br/>
        /// &lt;/TMP_TALTALIA_GOODS&gt;<br/>
        /// ......<br/>
        /// &lt;/XMLDATA&gt;<br/>
        /// </param>
        public void GoodsLoadData(bool initTable, string xmlData)
        {
            DataService_BL bl = new DataService_BL();
            using (SqlConnection con = new SqlConnection(bl.ConnectionString))
            {
                con.Open();
                SqlCommandEx cmd = new SqlCommandEx("IMP_TALTALIA_GOODS_LOAD", con);
                cmd.AddParameterIn("@INIT", SqlDbType.Bit, initTable);
                cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 保存PROTEK商品数据
        /// </summary>
        public DataSet GoodsSaveData()
        {
            DataService_BL bl = new DataService_BL();
            using (SqlConnection con = new SqlConnection(bl.ConnectionString))
            {
                con.Open();
                // The handler is attached before the command runs, so informational messages and
                // PRINT output from the save procedure are written to Trace while the DataSet is
                // filled.
                con.InfoMessage += new SqlInfoMessageEventHandler(con_InfoMessage);
                SqlCommandEx cmd = new SqlCommandEx("IMP_TALTALIA_GOODS_SAVE", con);
                // SqlDataAdapter is built on the inner SqlCommand that the wrapper exposes;
                // because the connection is already open, Fill leaves it open and the using block
                // closes it.
                SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
                DataSet ds = new DataSet();
                // Fill adds one DataTable for each result set the procedure returns, named Table,
                // Table1 and so on when there are several.
                adapter.Fill(ds);
                // Returning from inside the using block is valid because the DataSet is held in
                // memory and stays usable after the connection is disposed.
                return ds;
            }
        }
        /// <summary>
        /// Passes each server message text to the Trace listeners; it is only wired up in
        /// GoodsSaveData.
        /// </summary>
        private void con_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            Trace.WriteLine(e.Message);
        }

        /// <summary>
        /// 清除导入的PROTEK临时表
        /// </summary>
        public void ClearTempData()
        {
            // Runs the clear procedure for the staged temporary data; the DataSet that Execute
            // returns is ignored.
            DataService_BL bl = new DataService_BL();
            bl.Execute("EXEC IMP_TALTALIA_CLEAR");
        }

        /// <summary>
        /// 条码数据导入
        /// </summary>
        /// <param name="initTable">是否初始化临时表结构，<c!>true</c!>=创建/初始化临时表结构；<c!>false</c!>=不管理临时表结构</param>
        /// <param name="xmlData">
        /// 传入的数据集，格式必须为：<br/>
        /// &lt;XMLDATA&gt;<br/>
        /// &lt;TMP_TALTALIA_BARCODE&gt;<br/>
        /// &lt;GO_CODE&gt;...&lt;/GO_CODE&gt;<br/>
        /// ......<br/>
        /// ......<br/>
        /// &lt;/TMP_TALTALIA_BARCODE&gt;<br/>
        /// ......<br/>
        /// &lt;/XMLDATA&gt;<br/>
        /// </param>
        public void BarcodeLoadData(bool initTable, string xmlData)
        {
            // This follows the same open, bind, execute pattern as ProducerLoadData, but the XML
            // rows are TMP_TALTALIA_BARCODE elements keyed by GO_CODE.
            DataService_BL bl = new DataService_BL();
            using (SqlConnection con = new SqlConnection(bl.ConnectionString))
            {
                con.Open();
                SqlCommandEx cmd = new SqlCommandEx("IMP_TALTALIA_BARCODE_LOAD", con);
                cmd.AddParameterIn("@INIT", SqlDbType.Bit, initTable);
                cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 互动商品数据导入
        /// </summary>
        /// <param name="initTable">是否初始化临时表结构，<c!>true</c!>=创建/初始化临时表结构；<c!>false</c!>=不管理临时表结构</param>
        /// <param name="xmlData">
        /// 传入的数据集，格式必须为：<br/>
        /// &lt;XMLDATA&gt;<br/>
        /// &lt;TMP_TALTALIA_EGK&gt;<br/>
        /// &lt;CODE&gt;...&lt;/CODE&gt;<br/>
        /// ......<br/>
        /// ......<br/>
        /// &lt;/TMP_TALTALIA_EGK&gt;<br/>
        /// ......<br/>
        /// &lt;/XMLDATA&gt;<br/>
        /// </param>
        public void EgkLoadData(bool initTable, string xmlData)
        {
            // This uses the same pattern as the other load methods, with the rows given as
            // TMP_TALTALIA_EGK elements.
            DataService_BL bl = new DataService_BL();
            using (SqlConnection con = new SqlConnection(bl.ConnectionString))
            {
                con.Open();
                SqlCommandEx cmd = new SqlCommandEx("IMP_TALTALIA_EGK_LOAD", con);
                cmd.AddParameterIn("@INIT", SqlDbType.Bit, initTable);
                cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 药智数据库商品导入
        /// </summary>
        /// <param name="initTable">是否初始化临时表结构，<c!>true</c!>=创建/初始化临时表结构；<c!>false</c!>=不管理临时表结构</param>
        /// <param name="xmlData">
        /// 传入的数据集，格式必须为：<br/>
        /// &lt;XMLDATA&gt;<br/>
        /// &lt;TMP_TALTALIA_SCHIST&gt;<br/>
        /// &lt;CODE&gt;...&lt;/CODE&gt;<br/>
        /// ......<br/>
        /// ......<br/>
        /// &lt;/TMP_TALTALIA_SCHIST&gt;<br/>
        /// ......<br/>
        /// &lt;/XMLDATA&gt;<br/>
        /// </param>
        public DataSet AtsGoodsLoad(bool initTable, string xmlData)
        {
            // This is the one load method that returns data. Whatever result sets the load
            // procedure produces come back in a DataSet instead of being dropped by
            // ExecuteNonQuery.
            DataService_BL bl = new DataService_BL();
            using (SqlConnection con = new SqlConnection(bl.ConnectionString))
            {
                con.Open();
                SqlCommandEx cmd = new SqlCommandEx("IMP_TALTALIA_ATS_GOODS_LOAD", con);
                cmd.AddParameterIn("@INIT", SqlDbType.Int, initTable);
                cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData);
                cmd.CommandType = CommandType.StoredProcedure;

                // The adapter runs the procedure during Fill, so the command is executed here and
                // not through ExecuteNonQuery.
                SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
                DataSet ds = new DataSet();
                adapter.Fill(ds);

                // The DataSet has been filled in memory before the using block disposes the
                // connection.
                return ds;
            }
        }

        /// <summary>
        /// 互动商品分类数据导入
        /// </summary>
        /// <param name="initTable">是否初始化临时表结构，<c!>true</c!>=创建/初始化临时表结构；<c!>false</c!>=不管理临时表结构</param>
        /// <param name="xmlData">
        /// 传入的数据集，格式必须为：<br/>
        /// &lt;XMLDATA&gt;<br/>
        /// &lt;TMP_TALTALIA_PC&gt;<br/>
        /// &lt;PRODUCECLASS_CODE&gt;...&lt;/PRODUCECLASS_CODE&gt;<br/>
        /// ......<br/>
        /// ......<br/>
        /// &lt;/TMP_TALTALIA_PC&gt;<br/>
        /// ......<br/>
        /// &lt;/XMLDATA&gt;<br/>
        /// </param>
        public void AtsClassifierLoad(bool initTable, string xmlData)
        {
            // This uses the same load pattern, with classifier rows given as TMP_TALTALIA_PC
            // elements keyed by PRODUCECLASS_CODE.
            DataService_BL bl = new DataService_BL();
            using (SqlConnection con = new SqlConnection(bl.ConnectionString))
            {
                con.Open();
                SqlCommandEx cmd = new SqlCommandEx("IMP_TALTALIA_ATS_CLASS_LOAD", con);
                cmd.AddParameterIn("@INIT", SqlDbType.Bit, initTable);
                cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 保存药智商品分类数据
        /// </summary>
        public DataSet AtsClassifierSave()
        {
            DataService_BL bl = new DataService_BL();
            // The classifier save is run through DataService_BL.Execute, and its result sets are
            // returned to the caller.
            DataSet ds = bl.Execute("EXEC IMP_TALTALIA_ATS_CLASS_SAVE");
            return ds;
        }
    }
}
