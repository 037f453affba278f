/*
 * Adds a grid action that exports each selected outgoing invoice to XML files through
 * Export2Invoice, using the USP_EXPORT_INVOICE_OUT_2_XML procedure. The files are saved in the
 * directory chosen in SetAccessPointForm, and in the contractor or custom modes each file is sent
 * and its local copy removed. Execute shows the dialog once, then for each row resolves the
 * contractor access point, builds and saves the files, and passes every file name to Export. The
 * report lists the document mnemocodes and ends with a single destination line chosen by the
 * dialog's mode. The action is enabled while any selected row has state PROC.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Client.Core.Attributes;
using ralraRex.Client.Core;
using System.IO;
using System.Windows.Forms;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.Export2Sst;


namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Действие экспорта документа в XML формат, в стандарте СФ
    /// </summary>
    [PluginComponent("CF71E4D3-FDAC-4bb9-9F74-1A52E3978FB3", "FForms3_InvoiceOut.dll", "InvoiceOut", "INVOICE_OUT", "Асинхронный экспорт документа из формата БД в XML формат, в стандарте СФ")]
    [PluginGridActionShortcut(Key.Control | Key.Shift | Key.X)]	
    public class Export2XmlAction : IPluginGridAction
    {
        
        /// <summary>
        /// Unlike the text action, this Export writes nothing to the report, because Execute
        /// summarises the destination once. Deletion follows each send, so an exception from Send
        /// leaves the file in the directory.
        /// </summary>
        private void Export(AccessPointResult accessPointResult, string fileName, AccessPointManager contractorAccessPoint, AccessPointManager customAccessPoint, string defaultDir, StringBuilder stringBuilder)
        {
            switch (accessPointResult)
            {
                case AccessPointResult.Contractor:
                    if (contractorAccessPoint != null)
                    {
                        contractorAccessPoint.Send(Path.Combine(defaultDir, fileName), fileName);
                        File.Delete(Path.Combine(defaultDir, fileName));
                    }
                    // With no contractor access point nothing is sent and the file is kept.
                    break;
                        
                case AccessPointResult.Custom:
                    customAccessPoint.Send(Path.Combine(defaultDir, fileName), fileName);
                    File.Delete(Path.Combine(defaultDir, fileName));
                    break;
                        
                // Default and any other mode keep the file in the chosen directory.
                default:
                    break;
            }
        }

        // Функция определения точки доступа контрагента
        private AccessPointManager GetContractorAccessPoint(DataRow row)
        {
            // Same lookup as in the text export: the contractor id is taken from the row, then
            // that contractor's EXPORT_ACCESS_POINT is read. The result is null when nothing is
            // stored.
            var contractor = Utils.GetLong(row, "ID_CONTRACTOR_TO");

            var contractorAccessPointString = string.Empty;
            
            // Запрос в базу, что б найти, значение ориг. какого поля смотреть
            var dataService_BL = new ralraRex.MetaData.Server.DataService_BL();
            var dataset = dataService_BL.Execute("Select EXPORT_ACCESS_POINT from contractor where id_contractor=" + contractor);
            if (dataset.Tables[0].Rows.Count > 0)
            {
                contractorAccessPointString = (Utils.GetString(dataset.Tables[0].Rows[0][0]));
            }
            AccessPointManager contractorAccessPoint = null;
            // Загрузка точки доступа заданной в документе, если такой нет - выбор по умолчанию
            if (!string.IsNullOrEmpty(contractorAccessPointString))
            {
                try
                {
                    contractorAccessPoint = new AccessPointManager(contractorAccessPointString);
                }
                catch
                {
                    // Any failure while building the manager becomes one exception that carries
                    // the access point text.
                    throw new Exception("Не удалось найти или загрузить точку доступа [" + contractorAccessPointString + "] для экспорта данных");
                }
            }
            return contractorAccessPoint;
        }

        // главная функция действия экспорта
        #region Members of IPluginGridAction
        public void Execute(IGridController gridController, DataRow row)
        {
            StringBuilder stringBuilder = new StringBuilder("Выбранные документ(ы) экспортированы:\n");
            using (SetAccessPointForm form = new SetAccessPointForm())
            {
                // Declared outside the loop so that the summary after it reads the manager of the
                // last processed row.
                AccessPointManager contractorAccessPoint = null;
                
                // The dialog is shown once for all selected rows, and cancelling it exports
                // nothing.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    foreach (DataRow row1 in gridController.SelectedRows())
                    {
                        contractorAccessPoint = GetContractorAccessPoint(row1);
                        
                        // A new exporter per row gives each document its own exporter and its own
                        // FileNames list.
                        Export2Invoice exportinv = new Export2Invoice();
                        // создание файла с данными документа
                        
                        exportinv.Export("USP_EXPORT_INVOICE_OUT_2_XML", gridController.RowGuid(row1));
                        // сохранение данных в выбранном каталоге
                        
                        exportinv.Save(form.DefaultDirectory);

                         // подготовка строки вывода информации в записимости от выбранного метода отправки файлов
                        stringBuilder.Append(Environment.NewLine);
                        stringBuilder.Append(Utils.GetString(row1, "MNEMOCODE"));
                        // One document can produce several files, and every one of them is sent or
                        // kept according to the same mode.
                        foreach (var fileName in exportinv.FileNames)
                        {
                            this.Export(form.AccessPointResult, fileName, contractorAccessPoint, form.AccessPointManager, form.DefaultDirectory, stringBuilder);
                        }
                    }
                    // Appending a newline through AppendLine leaves a blank line before the
                    // destination caption.
                    stringBuilder.AppendLine(Environment.NewLine);
                    stringBuilder.AppendLine("по указанному пути:");
                    // The destination is reported once for the whole batch. For Contractor it
                    // comes from the last row's access point, so rows with different contractors
                    // all appear under that one.
                    switch (form.AccessPointResult)
                    {
                        case AccessPointResult.Contractor:
                            if (contractorAccessPoint != null) stringBuilder.AppendLine(contractorAccessPoint.AccessPoint.MNEMOCODE);
                            else stringBuilder.AppendLine("точка доступа не задана");
                            break;

                        case AccessPointResult.Custom:
                            stringBuilder.AppendLine(form.AccessPointManager.AccessPoint.MNEMOCODE);
                            break;
                        
                        case AccessPointResult.Default:
                            stringBuilder.AppendLine(form.DefaultDirectory);
                            break;

                        default: break;
                    }
                    Logger.ShowInfo(stringBuilder.ToString()); // информационна строка в виде сообщения
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any selected row has STATE PROC, and false for an empty
        /// selection.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            foreach (DataRow dr in gridController.SelectedRows())
            {
                string state = Utils.GetString(dr, "STATE");
                if (state == "PROC")
                    return true;
            }
            return false;
        }
        #endregion
    }
    
}
