/*
 * Previews or prints each given document with one print form. A print form passed in is used
 * directly and no list is shown. If null is passed, the list is filled from
 * BatchPrintingController.LoadReports(filter), and the selected entry's TypeName is loaded through
 * MetaExternReport_BL each time a button is pressed. Run then asks that form for a report form per
 * document and shows or prints it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ExternReport.Printing;

namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Печать документов списка: печатная форма задана (printForm) или выбирается из печатных форм
    /// плагина списка (его пакетов печати, с названием, содержащим filter). «Просмотр» открывает
    /// отчёт каждого документа, «Печать» печатает их.
    /// </summary>
    public class ReportDocumentForm : Form
    {
        private readonly IDocumentPrintForm printForm;
        private readonly List<DataRowItem> documents;
        /// <summary>
        /// The list is added to the form only when no print form is passed in.
        /// </summary>
        private readonly ListBox lbReports = new ListBox { Dock = DockStyle.Fill };

        public ReportDocumentForm(IDocumentPrintForm printForm, IGridController grid, List<DataRowItem> documents, string filter)
        {
            this.printForm = printForm;
            this.documents = documents;
            Text = "Печать документа";
            ClientSize = new Size(420, 260);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            var bShow = new Button { Text = "Просмотр", Location = new Point(176, 5) };
            var bPrint = new Button { Text = "Печать", Location = new Point(257, 5) };
            var bClose = new Button { Text = "Закрыть", Location = new Point(338, 5) };
            // Preview and print share Run and differ only in the action applied to each report
            // form.
            bShow.Click += (s, e) => Run(report => report.Show());
            bPrint.Click += (s, e) => Run(report => report.Print(new ReportDefaultParams()));
            bClose.Click += (s, e) => Close();
            buttons.Controls.Add(bShow);
            buttons.Controls.Add(bPrint);
            buttons.Controls.Add(bClose);
            if (printForm == null)
            {
                // grid and filter are used only here, so they have no effect when a print form is
                // given.
                lbReports.DataSource = new BatchPrintingController(grid).LoadReports(filter);
                Controls.Add(lbReports);
            }
            Controls.Add(buttons);
        }

        /// <summary>
        /// Печатная форма: заданная или выбранная в списке; null - не выбрана.
        /// </summary>
        private IDocumentPrintForm SelectedPrintForm
        {
            get
            {
                if (printForm != null)
                    return printForm;
                BatchPrintingItem item = lbReports.SelectedItem as BatchPrintingItem;
                // The load result is cast with as, so a type that is not an IDocumentPrintForm
                // yields null. That is reported the same way as having nothing selected. A new
                // instance is loaded on every button press.
                return item == null ? null : new MetaExternReport_BL().Load(item.TypeName) as IDocumentPrintForm;
            }
        }

        private void Run(Action<IReportForm> action)
        {
            IDocumentPrintForm form = SelectedPrintForm;
            if (form == null)
            {
                MessageBox.Show(this, "Не выбрана печатная форма документа.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Each document gets its own report form, built from that document's row. An empty
            // list does nothing and shows no message.
            foreach (DataRowItem document in documents)
                action(form.GetReportForm(document));
        }
    }
}
