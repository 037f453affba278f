/*
 * Carries the source text of revaluation-reason stored procedures as one SQL script. Export
 * collects the non-empty REASON_PROCEDURE names from the rows. funcScript then pulls each
 * procedure's text through SP_HELPTEXT and rewrites it so that running it creates a stub when
 * needed and then alters the procedure. The script is written in code page 1251. Import reads it
 * back in the same encoding, splits it on GO separators and runs each batch in order.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Diagnostics;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ReplicationShared.Exchangers
{
    public class RevaluationReasonExchanger : IReplicationFileExchange
    {
        public string[] Export(string workDir, string tableName, DataTable tabData)
        {
            List<string> ret = new List<string>();
            string folder;
            // If workDir itself is missing no folder is made and Export returns null instead of an
            // array.
            if (!CreateWorkFolder(workDir,tableName,out folder))
                return null;
            var procNames = new List<string>();
            foreach (DataRow row in tabData.Rows)
            {
                var procName = Utils.GetString(row,"REASON_PROCEDURE");
                if(!string.IsNullOrEmpty(procName))
                    procNames.Add(procName);
                
            }
            var fileName = Path.Combine(folder, "RevaluationReasonProcedureText.sql");
            var script = funcScript(procNames);
            // The file name is fixed, so each export of this table yields exactly one file.
            File.WriteAllText(fileName,script,Encoding.GetEncoding(1251));
            ret.Add(Path.GetFileName(fileName));
            return ret.ToArray();
        }

        public void Import(Guid aIdSession, string workDir, string tableName, string[] files, bool canUpdate)
        {
            if (files == null || files.Length==0)
                return;
            foreach (var file in files)
            {
                var fileName = Path.Combine(Path.Combine(workDir,tableName), Path.GetFileName(file));
                if (!File.Exists(fileName))
                    continue;
                var script = File.ReadAllText(fileName, Encoding.GetEncoding(1251));
                // The pattern takes one non-word character on each side of GO, so a word such as
                // GOTO is not matched, and a GO at the very start or end of the text is not split
                // on.
                var r = new Regex(@"[\W]GO[\W]", RegexOptions.IgnoreCase);

                string[] parts = r.Split(script);
                foreach (string sqlText in parts)
                {
                    try
                    {
                        // Pieces holding only whitespace, such as those between adjacent
                        // separators, are skipped.
                        if (string.IsNullOrEmpty((sqlText ?? string.Empty).Trim()))
                            continue;
                        CustomDataService.ExecText(sqlText).AsNonQuery();
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.Message);
                        // A failing batch is traced and rethrown, so later batches and files are
                        // not run while earlier ones stay applied.
                        throw;
                    }
                }
            }
        }

        private bool CreateWorkFolder(string work, string sub, out string dir)
        {
            dir = Path.Combine(work, sub);
            if (Directory.Exists(work))
                Directory.CreateDirectory(dir);
            return Directory.Exists(dir);
        }

        string funcScript(IEnumerable<string> aProcNames)
        {
            var allEditProc = new StringBuilder();

            var oneEditProc = new StringBuilder();
            foreach (var procName in aProcNames)
            {
                try
                {
                    oneEditProc.Clear();
                    const string sqlText = "EXEC SP_HELPTEXT @objname";
                    // SP_HELPTEXT returns the object's definition as rows of text, and they are
                    // joined in order to rebuild the full source.
                    DataSet ds = CustomDataService.ExecText(sqlText, new SqlParameter[] { new SqlParameter("@objname", procName) }).AsDataSet();
                    if (ds == null || ds.Tables.Count != 1)
                        continue;
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        var o = row[0];
                        if (o == null || o == DBNull.Value)
                            continue;
                        var ss = o.ToString();
                        oneEditProc.Append(ss);
                    }
                    // The trailing GO ends this procedure's batch so the next procedure in the
                    // script starts a new one.
                    oneEditProc.AppendLine("\r\nGO\r\n");
                    var text = oneEditProc.ToString();
                    var r = new Regex(@"CREATE\s+PROC", RegexOptions.IgnoreCase);
                    // CREATE PROCEDURE and ALTER PROCEDURE must each be the first statement in a
                    // batch, so a GO is put before ALTER to part it from the existence check
                    // prepended below.
                    text = r.Replace(text, "GO\r\nALTER PROC");
                    text.Replace("ALTER PROC ", "ALTER PROCEDURE ");

                    oneEditProc.Clear();
                    // The check creates an empty placeholder when the procedure is absent, so the
                    // ALTER that follows works whether or not the target database already has it.
                    oneEditProc.AppendFormat("IF OBJECT_ID('DBO.{0}') IS NULL EXEC('CREATE PROCEDURE DBO.{0} AS RETURN')\r\n", procName);
                    oneEditProc.Append(text);
                    allEditProc.Append(oneEditProc);
                    allEditProc.AppendLine("-------------------------------------------------------------------");
                }
                catch (Exception e)
                {
                    // A procedure whose text cannot be read is traced and left out of the script,
                    // and the others are still exported.
                    Trace.WriteLine(e.ToString());
                }
            }
            return allEditProc.ToString();
        }



    }
}
