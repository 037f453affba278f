/*
 * A grid action that prints the document behind a grid row through an external report that acts as
 * a document print form. Prepare must run first: it loads the report by code and keeps it only if
 * it implements IDocumentPrintForm. Execute then builds the report form for a DataRowItem of the
 * row and prints it with default parameters. IsEnabled is true only after a successful Prepare and
 * for a non-null row. The static Execute is a separate path for several rows: it gathers the
 * selected rows, settles printer settings, optionally through a print dialog, and passes
 * everything to an IPluginGridActionPrint.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Печать строк таблицы печатной формой (внешним отчётом, IDocumentPrintForm).
    /// </summary>
    public class BasePluginGridActionPrint : IPluginGridAction
    {
        private IDocumentPrintForm printForm;

        /// <summary>Печатная форма - внешний отчёт с типом reportCode.</summary>
        public void Prepare(string reportCode)
        {
            IExternalReport report = new MetaExternReport_BL().Load(reportCode);
            // The cast result is stored before the check, so a failed Prepare leaves printForm
            // null and drops any form prepared earlier.
            printForm = report as IDocumentPrintForm;
            if (printForm == null)
                throw new InvalidOperationException(string.Format("Отчёт {0} не является печатной формой документа", reportCode));
        }

        /// <summary>Печатает документ строки row без просмотра.</summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            if (printForm == null)
                throw new InvalidOperationException("Печатная форма не задана (Prepare)");
            IReportForm form = printForm.GetReportForm(new DataRowItem(gridController, row));
            form.Print(new ReportDefaultParams());
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return printForm != null && row != null;
        }

        /// <summary>
        /// Печатает выбранные строки таблицы действием action: принтер - printerName (пусто -
        /// принтер по умолчанию) или выбор принтера, если showPrintDialog.
        /// </summary>
        public static void Execute(IPluginGridActionPrint action, IGridController gridController, string printerName, bool showPrintDialog)
        {
            List<DataRowItem> items = new List<DataRowItem>();
            foreach (DataRow row in gridController.SelectedRows())
                items.Add(new DataRowItem(gridController, row));
            // With no selected rows, neither the dialog nor the action runs.
            if (items.Count == 0)
                return;
            PrinterSettings settings = new PrinterSettings();
            // An empty printerName keeps the default printer chosen by a new PrinterSettings.
            if (!string.IsNullOrEmpty(printerName))
                settings.PrinterName = printerName;
            if (showPrintDialog)
            {
                using (PrintDialog dialog = new PrintDialog())
                {
                    dialog.PrinterSettings = settings;
                    dialog.UseEXDialog = true;
                    // Cancelling the dialog prints nothing. After OK, the dialog's settings are
                    // used in place of the original ones.
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    settings = dialog.PrinterSettings;
                }
            }
            action.Execute(gridController, items, settings);
        }
    }
}
