/*
 * Lets the user pick a delivery date and a time window, fetches the documents available for
 * delivery in that window and opens a DeliveryListForm with them. OK runs ValidateTime, then
 * GetDocumentsByDate, which joins the picked day with the hour and minute of each time picker and
 * queries the documents data manager. The end picker never keeps 00:00: its change handler turns
 * it into 23:59, and GetDocumentsByDate turns 23:59 into midnight of the next day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.DeliveryList.Interfaces.DataManagers;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.MetaData.Core;

namespace ralraRex.DeliveryList.Views
{
    /// <summary>
    /// Форма автогенерации для определенной даты
    /// </summary>
    public class DeliveryListGenerateByDateForm : Form
    {
        #region Поля
        private readonly IDeliveryListDocumentsDataManager _dmDoc;
        private readonly IDeliveryListBaseDataManager _dmBase;
        /// <summary>
        /// End-of-day marker shared by two methods: dtpTimeTo_ValueChanged puts it in place of
        /// 00:00, and GetDocumentsByDate widens an end time equal to it by one minute.
        /// </summary>
        private readonly TimeSpan _timeSpan = new TimeSpan(23, 59, 00);

        private IContainer components;
        private Label label1;
        private Label label2;
        private DateTimePicker dtpDate;
        private DateTimePicker dtpTimeFrom;
        private DateTimePicker dtpTimeTo;
        private Label label4;
        private Button bOk;
        private Button bCancel;
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="documentsDataManager"></param>
        /// <param name="baseDataManager"></param>
        public DeliveryListGenerateByDateForm(IDeliveryListDocumentsDataManager documentsDataManager, IDeliveryListBaseDataManager baseDataManager)
        {
            InitializeComponent();
            _dmDoc = documentsDataManager;
            _dmBase = baseDataManager;
        }
        #endregion

        #region Методы
        /// <summary>
        /// Shows an error and returns false when the chosen day is before today or the start time
        /// is later than the end time; equal start and end times pass. Only hours and minutes are
        /// compared, so seconds in the pickers do not matter.
        /// </summary>
        private bool ValidateTime()
        {
            if (dtpDate.Value.Date < DateTime.Today)
            {
                MessageBoxEx.ShowErr("Дата доставки не может быть меньше текущей даты.");
                return false;
            }
            var timeMin = new TimeSpan(dtpTimeFrom.Value.Hour, dtpTimeFrom.Value.Minute, 0);
            var timeMax = new TimeSpan(dtpTimeTo.Value.Hour, dtpTimeTo.Value.Minute, 0);

            if (timeMin > timeMax)
            {
                MessageBoxEx.ShowErr("Время доставки заполнено некорректно.");
                return false;
            }

            return true;

        }

        private IEnumerable<IDeliveryListDocument> GetDocumentsByDate()
        {
            var dateFrom = new DateTime(dtpDate.Value.Year, dtpDate.Value.Month, dtpDate.Value.Day,
                                        dtpTimeFrom.Value.Hour, dtpTimeFrom.Value.Minute, 00);
            var dateTo = new DateTime(dtpDate.Value.Year, dtpDate.Value.Month, dtpDate.Value.Day,
                                       dtpTimeTo.Value.Hour, dtpTimeTo.Value.Minute, 00);

            // Example: 10:00–23:59 on day D gives a dateTo of D 23:59, which becomes D+1 00:00, so
            // documents due at the very end of D are found.
            if (dateTo.TimeOfDay == _timeSpan)
                dateTo += TimeSpan.FromMinutes(1);

            var documents = _dmDoc.GetAvaliableDocumentsByDate(dateFrom, dateTo).ToList();

            // Исключение случая, когда время заполнено 23:59:59
            // По указанному периоду он включается, а не должен
            // В данных время заполнено 00:00:00
            var documentsForUpdate = new List<IDeliveryListDocument>();
            documentsForUpdate.AddRange(documents);

            // documentsForUpdate holds the same objects as documents, so shifting DeliveryTimeTo
            // here changes what is returned; a deadline of D+1 00:00 becomes D 23:59:59.
            foreach (var document in documentsForUpdate)
            {
                if (document.DeliveryTimeTo != null && document.DeliveryTimeTo.Value.TimeOfDay == TimeSpan.Zero)
                {
                    document.DeliveryTimeTo = document.DeliveryTimeTo.Value.AddSeconds(-1);
                }
            }

            return documents;
        }
        #endregion

        #region События
        private void bOk_Click(object sender, EventArgs e)
        {
            if (!ValidateTime())
                return;

            var documents = GetDocumentsByDate().ToList();

            if (!documents.Any())
            {
                MessageBoxEx.ShowInfo("Нет доступных документов" +
                            " с указанными параметрами для создания экспедиционного листа.");
                return;
            }

            var form = new DeliveryListForm(_dmDoc, _dmBase, documents, dtpDate.Value);
            form.Show();
            // Closing the opened list form also closes this one, through form_FormClosed.
            form.FormClosed += form_FormClosed;
        }

        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dtpTimeTo_ValueChanged(object sender, EventArgs e)
        {
            // Меняем время с 00:00 на 23:59
            var timeTo = new TimeSpan(dtpTimeTo.Value.Hour, dtpTimeTo.Value.Minute, 0);
            // Setting Value below raises this handler again, which then stops because 23:59 is not
            // zero. The date part becomes today, but only this picker's hour and minute are ever
            // read.
            if (timeTo == TimeSpan.Zero)
            {
                dtpTimeTo.Value = DateTime.Today + _timeSpan;
            }
        }
        #endregion

        #region Код конструктора форм
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DeliveryListGenerateByDateForm));
            label1 = new Label();
            label2 = new Label();
            dtpDate = new DateTimePicker();
            dtpTimeFrom = new DateTimePicker();
            dtpTimeTo = new DateTimePicker();
            label4 = new Label();
            bOk = new Button();
            bCancel = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(17, 16);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(110, 17);
            label1.TabIndex = 0;
            label1.Text = "Дата доставки:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(17, 52);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(126, 17);
            label2.TabIndex = 1;
            label2.Text = "Период доставки:";
            // 
            // dtpDate
            // 
            dtpDate.Format = DateTimePickerFormat.Short;
            dtpDate.Location = new Point(156, 16);
            dtpDate.Margin = new Padding(4, 4, 4, 4);
            dtpDate.Name = "dtpDate";
            dtpDate.Size = new Size(149, 22);
            dtpDate.TabIndex = 3;
            // 
            // dtpTimeFrom
            // 
            dtpTimeFrom.CustomFormat = "HH:mm";
            dtpTimeFrom.Format = DateTimePickerFormat.Custom;
            dtpTimeFrom.Location = new Point(156, 48);
            dtpTimeFrom.Margin = new Padding(4, 4, 4, 4);
            dtpTimeFrom.Name = "dtpTimeFrom";
            dtpTimeFrom.ShowUpDown = true;
            dtpTimeFrom.Size = new Size(67, 22);
            dtpTimeFrom.TabIndex = 4;
            // 
            // dtpTimeTo
            // 
            dtpTimeTo.CustomFormat = "HH:mm";
            dtpTimeTo.Format = DateTimePickerFormat.Custom;
            dtpTimeTo.Location = new Point(239, 48);
            dtpTimeTo.Margin = new Padding(4, 4, 4, 4);
            dtpTimeTo.Name = "dtpTimeTo";
            dtpTimeTo.ShowUpDown = true;
            dtpTimeTo.Size = new Size(67, 22);
            dtpTimeTo.TabIndex = 5;
            dtpTimeTo.ValueChanged += dtpTimeTo_ValueChanged;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(225, 52);
            label4.Margin = new Padding(4, 0, 4, 0);
            label4.Name = "label4";
            label4.Size = new Size(13, 17);
            label4.TabIndex = 7;
            label4.Text = "-";
            // 
            // bOk
            // 
            bOk.Location = new Point(97, 80);
            bOk.Margin = new Padding(4, 4, 4, 4);
            bOk.Name = "bOk";
            bOk.Size = new Size(100, 28);
            bOk.TabIndex = 8;
            bOk.Text = "Создать";
            bOk.UseVisualStyleBackColor = true;
            bOk.Click += bOk_Click;
            // 
            // bCancel
            // 
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(207, 80);
            bCancel.Margin = new Padding(4, 4, 4, 4);
            bCancel.Name = "bCancel";
            bCancel.Size = new Size(100, 28);
            bCancel.TabIndex = 9;
            bCancel.Text = "Отмена";
            bCancel.UseVisualStyleBackColor = true;
            bCancel.Click += bCancel_Click;
            // 
            // DeliveryListGenerateByDateForm
            // 
            AcceptButton = bOk;
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bCancel;
            ClientSize = new Size(321, 114);
            Controls.Add(bCancel);
            Controls.Add(bOk);
            Controls.Add(dtpTimeTo);
            Controls.Add(dtpTimeFrom);
            Controls.Add(dtpDate);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(label4);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4, 4, 4, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DeliveryListGenerateByDateForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Автогенерация ЭЛ";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
