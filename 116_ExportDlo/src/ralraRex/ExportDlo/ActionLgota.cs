/*
 * Collects the invoices ticked in the NEED_EXPORT column, writes their global IDs to an XML file,
 * sends that file through the LG_DIR access point and runs an external exchange tool with the
 * export method from the EXPORT_DLO system option. It then marks the same invoices exported
 * through StartExport.markExported. The access point and the tool file are checked before any work
 * starts. The export itself runs in the DoWork handler of a modal ProgressDialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Controls;
using System.ComponentModel;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.CommonEx;
using System.Diagnostics;
using System.IO;
using ralraRex.Client.Core;

namespace ralraRex.ExportDlo
{
    public class ActionLgota : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // The access point must resolve to a local directory, because the exchange tool is
            // looked for in that same directory.
            AccessPointManager ap = new AccessPointManager("LG_DIR");
            if (ap.AsFile == null)
            {
                MessageBoxEx.ShowErr("Точка доступа LG_DIR должна иметь путь на локальный диск");
                return;
            }

            string file = Path.Combine(ap.AccessPoint.FILE_DIRECTORY, "ralraRex.ExchangeLgotaAndCommerce.exe ");
            if (!File.Exists(file))
            {
                MessageBoxEx.ShowErr(string.Format("Не найден файл {0}", file));
                return;
            }

            // The value becomes the third word of the tool's command line, as in "export IOE
            // <value>".
            string type = OptionsEx.ClientConfig.GetSysOption("EXPORT_DLO").VALUE; //метод экспорта: IOE или IOERSQL

            using (ProgressDialog frm = new ProgressDialog())
            {
                frm.DoWork += 
                    new DoWorkEventHandler(
                        delegate (object param0, DoWorkEventArgs param1)
                        {
                            // The rows are read when the dialog's work runs, so only rows whose
                            // NEED_EXPORT is true at that moment are included.
                            List<Guid> fIdsToExport = new List<Guid>();
                            foreach (DataRow dr in gridController.DataSource.Rows)
                                if (Utils.GetBool(dr, "NEED_EXPORT"))
                                    fIdsToExport.Add(Utils.GetGuid(dr, "ID_INVOICE_OUT_GLOBAL"));

                            XmlDocument doc = new XmlDocument();
                            // The document has an XML root node with one ID_INVOICE_OUT_GLOBAL
                            // child per selected invoice.
                            XmlNode root = Utils.AddNode(doc, "XML");
                            foreach (Guid g in fIdsToExport)
                                Utils.AddNode(root, "ID_INVOICE_OUT_GLOBAL", g);

                            // The file name is fixed, so each run overwrites the file from the
                            // previous run.
                            string tempF = Path.Combine(Utils.TempDir(), "lg_invoice_out_export.xml");
                            doc.Save(tempF);

                            // The file is sent under its own name to "LG" before the tool is
                            // started.
                            ap.Send(tempF, "LG", Path.GetFileName(tempF));
                            // The tool is awaited, and invoices are marked exported only when it
                            // exits successfully.
                            using (Process proc = Process.Start(file, string.Format("export IOE {0}", type)))
                            {
                                // Process.Start can return null when no new process is started;
                                // nothing is marked in that case.
                                if (proc == null)
                                    return;
                                proc.WaitForExit();
                                if (proc.ExitCode != 0)
                                    return;
                            }

                            // This is reached only after a zero exit code; an empty list is
                            // ignored inside MarkAsExported.
                            StartExport.markExported(fIdsToExport);
                        }
                    );
                frm.Init("Идет экспорт...", false);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// The action is offered for every row and grid state.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
