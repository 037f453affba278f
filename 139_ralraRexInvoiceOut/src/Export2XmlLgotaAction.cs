/*
 * Grid action that exports the selected invoices through USP_EXPORT_INVOICE_OUT_2_LGOTA_XML and
 * delivers the resulting files. Once the access point form is confirmed, each selected row gets
 * its recipient's access point from the contractor table. Its files are saved to the form's
 * default directory, and Export then sends them on or leaves them there. A message then lists each
 * row's mnemocode and the destination. The action is enabled when at least one selected row is in
 * PROC state.
 */
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Plugins;
using ralraRex.MetaData.Server;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ralraRex.Client.Core;
using ralraRex.Export2Sst;

namespace ralraRex.InvoiceOut
{
    public class Export2XmlLgotaAction : IPluginGridAction
    {
        /// <summary>
        /// Sends one saved file and deletes the local copy for the Contractor and Custom choices;
        /// for any other choice, or a contractor with no access point, the file stays in defaultDir.
        /// The stringBuilder argument is not used here.
        /// </summary>
        private void Export(AccessPointResult accessPointResult, string fileName, AccessPointManager contractorAccessPoint, AccessPointManager customAccessPoint,  string defaultDir, StringBuilder stringBuilder)
        {
            switch (accessPointResult)
            {
                // With no contractor access point nothing is sent and the file is kept.
                case AccessPointResult.Contractor:
                    if (contractorAccessPoint != null)
                    {
                        contractorAccessPoint.Send(Path.Combine(defaultDir, fileName), fileName);

                        File.Delete(Path.Combine(defaultDir, fileName));
                    }
                    break;
                case AccessPointResult.Custom:
                    customAccessPoint.Send(Path.Combine(defaultDir, fileName), fileName);

                    File.Delete(Path.Combine(defaultDir, fileName));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads EXPORT_ACCESS_POINT for the row's recipient contractor. It returns null when no
        /// contractor row exists or the key is empty.
        /// </summary>
        private AccessPointManager GetContractorAccessPoint(DataRow row)
        {
            long id = Utils.GetLong(row, "ID_CONTRACTOR_TO");
            string key = string.Empty;
            DataService_BL dataService = new DataService_BL();
            DataSet contractors = dataService.Execute(string.Format("Select EXPORT_ACCESS_POINT from contractor where id_contractor={0}", id));
            if (contractors.Tables[0].Rows.Count > 0)
            {
                key = Utils.GetString(contractors.Tables[0].Rows[0][0]);
            }
            AccessPointManager contractorAccessPointManager = null;
            if (!string.IsNullOrEmpty(key))
            {
                try
                {
                    contractorAccessPointManager = new AccessPointManager(key);
                }
                catch
                {
                    // The original failure is replaced by one naming the key; it leaves Execute,
                    // so the remaining rows are not exported and no summary is shown.
                    throw new Exception(string.Format("Не удалось найти или загрузить точку доступа [{0}] для экспорта данных", key));
                }
            }
            return contractorAccessPointManager;
        }

        /// <summary>
        /// The summary header is built before the dialog, but rows and the destination are added
        /// only after OK. A cancelled dialog exports nothing and shows nothing.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            StringBuilder sb = new StringBuilder("Выбранные документ(ы) экспортированы:\n");
            using (SetAccessPointForm accessPointForm = new SetAccessPointForm())
            {
                AccessPointManager contractorAccessPoint = null;

                if (accessPointForm.ShowDialog() == DialogResult.OK)
                {
                    foreach (DataRow contractorRow in gridController.SelectedRows())
                    {
                        // Looked up per row because each invoice can go to a different recipient.
                        // After the loop the variable holds the last row's access point.
                        contractorAccessPoint = GetContractorAccessPoint(contractorRow);

                        Export2Invoice invoiceXmlLgota = new Export2Invoice();
                        // The files are generated for this row's document guid and saved to the
                        // default directory first, because Export reads them from that directory.
                        invoiceXmlLgota.Export("USP_EXPORT_INVOICE_OUT_2_LGOTA_XML", gridController.RowGuid(contractorRow));
                        invoiceXmlLgota.Save(accessPointForm.DefaultDirectory);

                        sb.Append(Environment.NewLine);
                        sb.Append(Utils.GetString(contractorRow, "MNEMOCODE"));

                        // Every file produced for the row goes through the chosen option. Under
                        // Contractor with no access point, the files stay in the default
                        // directory.
                        foreach (string fileName in invoiceXmlLgota.FileNames)
                        {
                            Export(accessPointForm.AccessPointResult, fileName, contractorAccessPoint, accessPointForm.AccessPointManager, accessPointForm.DefaultDirectory, sb);
                        }
                    }

                    sb.AppendLine(Environment.NewLine);
                    sb.AppendLine("по указанному пути:");

                    // For Contractor, the destination shown is the last processed row's access
                    // point, or a note that none is set when that row had none.
                    switch (accessPointForm.AccessPointResult)
                    {
                        case AccessPointResult.Contractor:
                            if (contractorAccessPoint != null)
                            {
                                sb.AppendLine(contractorAccessPoint.AccessPoint.MNEMOCODE);
                            }
                            else
                            {
                                sb.AppendLine("точка доступа не задана");
                            }
                            break;
                        case AccessPointResult.Custom:
                            sb.AppendLine(accessPointForm.AccessPointManager.AccessPoint.MNEMOCODE);
                            break;
                        case AccessPointResult.Default:
                            sb.AppendLine(accessPointForm.DefaultDirectory);
                            break;
                        default:
                            break;
                    }
                    
                    Logger.ShowInfo(sb.ToString());
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any selected row has STATE equal to PROC. The row argument is
        /// not used, and an empty selection gives false.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            foreach (DataRow contractorRow in gridController.SelectedRows())
            {
                string contractorState = Utils.GetString(contractorRow, "STATE");

                if (contractorState == "PROC")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
