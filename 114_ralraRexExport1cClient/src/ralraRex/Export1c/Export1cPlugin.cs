/*
 * Runs the 1C export. If the system option resolves to an external report that loads, that report
 * runs with the connection string and the templates folder, and nothing else happens. Otherwise
 * the embedded .sql resources are applied to the database in name order, and then the export form
 * is shown modally. One shared MetaExternReport_BL instance supplies the connection string, the
 * folder and report loading.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace ralraRex.Export1c
{
    public class Export1cPlugin : IPluginModule
    {

        public static readonly string Default1cProcedureName = "USP_EXPORT_1C";
        MetaData.MetaExternReport_BL bl = new MetaData.MetaExternReport_BL();
        public string ConnectionString { get { return bl.ConnectionString; } }

        public void Execute()
        {
            

            var chosenReport = GetChosenInSettingsReport();

            if (chosenReport != null)
            {
                var pathToTemplates = bl.ExternReportsFolder;
                chosenReport.Execute(bl.ConnectionString, pathToTemplates);
                return;
            }

            ApplyNativeProcedure();

            using (var frm = new Export1cForm())
            {
                frm.ShowDialog();
            }
        }

        public IExternalReport GetChosenInSettingsReport()
        {
            var procedureName = ralraRex.CommonEx.SysOption.GetValue("PROCEDURE_EXPORT_1C");
            var helper = new ralraRex.Client.Core.Constants.Export1cSettingsHelper();
            var reportId = helper.GetReportIdFromXml(procedureName, bl);
            IExternalReport report = null;
            // An empty id means no report is configured, so null is returned and Execute uses the
            // built-in path.
            if (reportId != Guid.Empty)
            {
                try
                {
                    var reportInstance = bl.LoadWithAssemblyName(reportId);
                    report = reportInstance.Item1;
                }
                catch
                {
                    // Any load failure is swallowed and gives null, so a broken report falls back
                    // to the built-in export.
                    report = null;
                }
            }
            else
            {
                return null;
            }
            return report;
        }

        public void ApplyNativeProcedure()
        {
            // Ordering by resource name fixes the run order, so a script that depends on another
            // must sort after it.
            var resfiles = GetType().Assembly.GetManifestResourceNames()
                .Where(w => w.ToLower().EndsWith(".sql"))
                .OrderBy(w => w).ToList();

            
            foreach (var resfile in resfiles)
            {
                createStoredProc(resfile, bl.ConnectionString);
            }
        }

        private void createStoredProc(string resourceName, string connString)
        {
            // The resource stream is disposed once its script has been applied.
            using (var strm = GetType().Assembly.GetManifestResourceStream(resourceName))
            {
                DataService_BL.CreateStoredProcFromEmbeddedResources(connString, strm);
            }
        }
    }
}
