/*
 * Loads the automatic-request settings from one stored-procedure call, turning up to three result
 * tables into an AUTO_REQUEST with its templates and period parameters. When the expected data is
 * absent or ambiguous, a new default AUTO_REQUEST is returned instead of null.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Request.Calculation.Client;
using ralraRex.Request.Summary.BusinessObjects;
using System.Collections.Generic;
using System.Data;

namespace ralraRex.Request.Summary.Server
{
    /// <summary>
    /// 申请自动生成管理业务逻辑
    /// </summary>
    public class AUTO_REQUEST_BL
    {
        private DataService_BL bl;
        private SqlLoader<AUTO_REQUEST> loader;
        private SqlLoader<DataRowItem> templatesLoader;
        private SqlLoader<PeriodsParams> periodsLoader;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AUTO_REQUEST_BL()
        {
            bl = new DataService_BL();
            loader = new SqlLoader<AUTO_REQUEST>();
            templatesLoader = new SqlLoader<DataRowItem>();
            periodsLoader = new SqlLoader<PeriodsParams>();
        }

        /// <summary>
        /// 加载申请自动生成设置
        /// </summary>
        /// <returns></returns>
        public AUTO_REQUEST Load()
        {
            DataSet ds = bl.Execute("USP_AUTO_REQUEST_LOAD");
            if (ds.Tables.Count > 0)
            {
                List<AUTO_REQUEST> list = loader.GetList(ds.Tables[0]);
                // Exactly one settings row is required; zero or several rows fall back to a new
                // default object.
                if (list.Count == 1)
                {
                    AUTO_REQUEST item = list[0];
                    if (ds.Tables.Count > 1)
                    {
                        // The optional second table supplies templates, which are appended to the
                        // item's Templates list.
                        List<DataRowItem> templates = templatesLoader.GetList(ds.Tables[1]);
                        item.Templates.AddRange(templates);
                    }
                    if (ds.Tables.Count > 2)
                    {
                        List<PeriodsParams> periods = periodsLoader.GetList(ds.Tables[2]);
                        // Periods is assigned only when the third table yields exactly one row;
                        // otherwise the loaded item's value is left unchanged.
                        if (periods.Count == 1)
                            item.Periods = periods[0];
                    }
                    return item;
                }
                else
                    return new AUTO_REQUEST();
            }
            // A call that returns no tables also gives a default object.
            return new AUTO_REQUEST();
        }
    }
}
