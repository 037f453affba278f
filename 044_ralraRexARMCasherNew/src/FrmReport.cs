using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Итоги кассовой смены (X- и Z-отчёт АРМ): продажи, возвраты, внесения, изъятия, скидки и
    /// наличные в кассе. Кнопка "Y-отчёт" закрывает форму с DialogResult.Retry (отчёт печатается
    /// после её закрытия), "Закрыть" — с Cancel.
    /// </summary>
    public class FrmReport : Form
    {
        private readonly ListView _list;

        public Button btnYreport;

        public FrmReport()
        {
            Text = "Отчет по кассовой смене";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 360);

            _list = new ListView
            {
                View = System.Windows.Forms.View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable,
                Location = new Point(12, 12), Size = new Size(396, 300)
            };
            _list.Columns.Add("Показатель", 260);
            _list.Columns.Add("Значение", 120, HorizontalAlignment.Right);
            btnYreport = new Button { Text = "Y-отчет", Location = new Point(12, 324), Size = new Size(86, 26), DialogResult = DialogResult.Retry };
            Button close = new Button { Text = "Закрыть", Location = new Point(322, 324), Size = new Size(86, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _list, btnYreport, close });
            CancelButton = close;
        }

        public void InitForm(CASH_SESSION cashSession)
        {
            _list.Items.Clear();
            if (cashSession.DATE_OPEN != DateTime.MinValue)
                Add("Смена открыта", cashSession.DATE_OPEN.ToString("dd.MM.yyyy HH:mm"));
            Add("Количество продаж", cashSession.QUANTITY_SALES.ToString());
            Add("Сумма продаж", cashSession.SUM_SALES);
            Add("  наличными", cashSession.SUM_SALES_CASH);
            Add("  по карте", cashSession.SUM_SALES_CARD);
            Add("Количество возвратов", cashSession.QUANTITY_SALES_RETURNS.ToString());
            Add("Сумма возвратов", cashSession.SUM_SALES_RETURNS);
            Add("  наличными", cashSession.SUM_SALES_RETURNS_CASH);
            Add("  по карте", cashSession.SUM_SALES_RETURNS_CARD);
            Add("Внесения (" + cashSession.QUANTITY_PAYMENT + ")", cashSession.SUM_PAYMENT);
            Add("Изъятия (" + cashSession.QUANTITY_REQUISITIONING + ")", cashSession.SUM_REQUISITIONING);
            Add("Сумма скидок", cashSession.SUM_DISCOUNT);
            Add("Наличные в кассе", cashSession.CASH);
        }

        private void Add(string name, decimal value)
        {
            Add(name, value.ToString("N2"));
        }

        private void Add(string name, string value)
        {
            _list.Items.Add(new ListViewItem(new[] { name, value }));
        }
    }
}
