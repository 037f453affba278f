/*
 * Warns about pharmacy documents that were not processed in time. The grid lists them, and the
 * label above says either how many days remain before the till is blocked or that it is already
 * blocked. The form only displays this: the caller decides the ban and passes the list, oldest
 * date, days left and ban flag to Bind. Its single Close button returns OK for both Enter and Esc.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Предупреждение о документах аптеки, не обработанных в срок: перечень документов и сколько
    /// дней осталось до блокировки кассы (или что касса заблокирована).
    /// </summary>
    public class FrmUnprocExpiredDocumentList : Form
    {
        private readonly Label _label;
        private readonly DataGridView _grid;

        public FrmUnprocExpiredDocumentList()
        {
            Text = "Необработанные документы";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 380);
            MinimizeBox = false;
            ShowInTaskbar = false;

            _label = new Label { Dock = DockStyle.Top, Height = 60, Padding = new Padding(8), Font = new Font("Arial", 10f, FontStyle.Bold) };
            // Columns are fixed by DataPropertyName, and AutoGenerateColumns false stops the grid
            // from adding columns for other properties of UNPROC_EXPIRED_DOCUMENT.
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                RowHeadersVisible = false
            };
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Документ", DataPropertyName = "DOC_TYPE", Width = 160 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Номер", DataPropertyName = "MNEMOCODE", Width = 140 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Дата", DataPropertyName = "DOC_DATE", Width = 110 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Склад", DataPropertyName = "STORE_NAME", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            Button close = new Button { Text = "Закрыть", Dock = DockStyle.Bottom, Height = 32, DialogResult = DialogResult.OK };
            // The Fill grid is added before the Top label and the Bottom button, so it takes only
            // the space they leave.
            Controls.Add(_grid);
            Controls.Add(_label);
            Controls.Add(close);
            AcceptButton = close;
            // Accept and Cancel both point at the one Close button, so Enter and Esc both return
            // OK. Only the title-bar close gives Cancel.
            CancelButton = close;
        }

        /// <param name="documents">Документы, не обработанные в срок.</param>
        /// <param name="minDate">Дата самого старого документа.</param>
        /// <param name="daysToShut">Дней до блокировки кассы.</param>
        /// <param name="isBan">Срок прошёл: касса блокируется.</param>
        public void Bind(List<UNPROC_EXPIRED_DOCUMENT> documents, DateTime minDate, int daysToShut, bool isBan)
        {
            _grid.DataSource = documents;
            // isBan picks both the colour and the wording, and daysToShut appears only in the
            // non-ban text. With isBan false and daysToShut 5, the label ends with "осталось дней:
            // 5.", and the date is printed as dd.MM.yyyy.
            _label.ForeColor = isBan ? Color.DarkRed : Color.Black;
            _label.Text = isBan
                ? string.Format("Документы не обработаны с {0:dd.MM.yyyy}. Работа кассы заблокирована до их обработки.", minDate)
                : string.Format("Документы не обработаны с {0:dd.MM.yyyy}. До блокировки кассы осталось дней: {1}.", minDate, daysToShut);
        }
    }
}
