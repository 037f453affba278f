/*
 * Reads the embedded .sql scripts of the concrete subclass's assembly in sorted name order and
 * takes a stored procedure name from the last script, found between "ALTER PROCEDURE" and
 * "@XMLPARAM NTEXT". Execute stores the connection string and runs every script on the database,
 * because SyncStoredProcOnPrint returns true. It then opens a resizable Export1cForm bound to that
 * procedure name. If no name is found, no script is run and an error message is shown instead.
 * CreateStoredProcs runs the same scripts without opening any form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ExternReport;
using ralraRex.MetaData.Server;

namespace ralraRex.Export1c.Client
{
    public abstract class AbstractExport1cForm : IExternalReport, IExternalReportWithEmbeddedStoredProc
    {
        /// <summary>
        /// Set by Execute; CreateStoredProcs does not set it.
        /// </summary>
        protected string connectionString;
        private const string storedProcedurePatternMatch = @"ALTER PROCEDURE \s*(.+)\s*@XMLPARAM NTEXT";

        public abstract string ReportName { get; }


        /// <summary>
        /// GetType() is the runtime subclass, so the resource is read from the subclass's assembly;
        /// the stream is disposed after DataService_BL uses it.
        /// </summary>
        private void createStoredProc(string resourceName, string connString)
        {
            using (var s = GetType().Assembly.GetManifestResourceStream(resourceName))
            {
                DataService_BL.CreateStoredProcFromEmbeddedResources(connString, s);
            }
        }

        public void Execute(string connectionString, string folderPath)
        {
            this.connectionString = connectionString;

            // Item1 lists all .sql resource names sorted; Item2 is the parsed procedure name or
            // empty.
            var executionData = GetStoredProcedureName();
            var caseStoredProcList = executionData.Item1;
            string storedProcedureNameMatch = executionData.Item2;

            // An empty name means the last script had no matching line; then nothing is created.
            if (!string.IsNullOrWhiteSpace(storedProcedureNameMatch))
            {
                if (SyncStoredProcOnPrint)
                {
                    // Scripts run in sorted name order.
                    foreach (var resourceName in caseStoredProcList)
                    {
                        createStoredProc(resourceName, connectionString);
                    }
                }

                Export1cForm form = new Export1cForm();
                form.FormBorderStyle = FormBorderStyle.Sizable;
                form.MinimizeBox = true;
                form.MaximizeBox = true;
                form.CustomSqlProcExport1C = storedProcedureNameMatch;

                AppManager.RegisterForm(form, string.Empty);
                form.Show();
            }
            else
            {
                showStoredProcedureNotFoundMessage();
            }
        }

        private void showStoredProcedureNotFoundMessage()
        {
            MessageBoxEx.ShowErr("Не найдена хранимая процедура!");
        }


        public string GroupName
        {
            get { return new ReportGroupDescription(ReportGroup.OrdersReports).Description; }
        }


        public Tuple<List<string>, string> GetStoredProcedureName()
        {
            // ToLower makes the ".sql" check case-insensitive; sorting decides which script is
            // treated as last.
            List<string> sqlFilesOrdered = GetType().Assembly.GetManifestResourceNames().Where(w => w.ToLower().EndsWith(".sql")).OrderBy(w => w).ToList();
            string executedStoredProcedureName = string.Empty;

            // Last() throws when the assembly embeds no .sql resource.
            var lastTemplateName = sqlFilesOrdered.Last();
            using (var sqlScriptRes = GetType().Assembly.GetManifestResourceStream(lastTemplateName))
            {
                // Scripts are decoded with code page 1251.
                using (var sr = new StreamReader(sqlScriptRes, Encoding.GetEncoding(1251)))
                {
                    var textOfStoreProc = sr.ReadToEnd();
                    var matches = Regex.Matches(textOfStoreProc, storedProcedurePatternMatch, RegexOptions.Multiline);
                    if (matches.Count > 0)
                    {
                        // With several matches the last wins; the pattern has one capture group,
                        // so the last group is that name.
                        var match = matches[matches.Count - 1];
                        var last = match.Groups[match.Groups.Count - 1];
                        executedStoredProcedureName = last.Value.Trim();
                    }
                }
            }
            return new Tuple<List<string>, string>(sqlFilesOrdered, executedStoredProcedureName);
        }
        /// <summary>
        /// Runs every script regardless of whether a procedure name was found, and leaves
        /// connectionString unset.
        /// </summary>
        public void CreateStoredProcs(string connectionString)
        {
            var executionData = GetStoredProcedureName();
            List<string> caseStoredProcList = executionData.Item1;

            foreach (var resourceName in caseStoredProcList)
            {
                createStoredProc(resourceName, connectionString);
            }
        }

        public bool SyncStoredProcOnPrint { get { return true; } }
    }
}
