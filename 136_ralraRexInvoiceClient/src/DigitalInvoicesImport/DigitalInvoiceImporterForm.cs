using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
    /// <summary>
    /// Ход импорта электронных накладных: после показа импортирует отмеченные файлы, показывает номер
    /// накладной из общего числа и текст хода импорта. Сопоставление товаров (CustomGoodsConcurShowForm),
    /// исправление ставки НДС поставщика (CorrectSupplierVat) и протокол накладной формы импорта -
    /// окна, которые импорт открывает по ходу, поэтому он идёт в потоке окна.
    /// </summary>
    public class DigitalInvoiceImporterForm : Form
    {
        private readonly ProgressBar progress;
        private readonly TextBox txtLog;
        private readonly Button bClose;
        private bool _importing;
        private DigitalInvoiceImporter _importer;
        private List<DigitalInvoiceFile> _files;

        public DigitalInvoiceImporterForm()
        {
            Text = "Импорт электронных накладных";
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;

            progress = new ProgressBar();
            progress.Dock = DockStyle.Top;
            txtLog = new TextBox();
            txtLog.Dock = DockStyle.Fill;
            txtLog.Multiline = true;
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Both;

            var buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            bClose = new Button();
            bClose.Text = "Закрыть";
            bClose.Enabled = false;
            bClose.DialogResult = DialogResult.OK;
            buttons.Controls.Add(bClose);

            Controls.Add(txtLog);
            Controls.Add(progress);
            Controls.Add(buttons);
        }

        public void Init(DigitalInvoiceImporter importer, List<DigitalInvoiceFile> files)
        {
            _importer = importer;
            _files = files;
            _importer.OnImportStarted += (sender, e) => progress.Maximum = Math.Max(e.InvoiceCount, 1);
            _importer.OnImportStepStarted += (sender, e) =>
            {
                progress.Value = Math.Min(e.InvoiceStepCount, progress.Maximum);
                Application.DoEvents();
            };
            _importer.WaitingTextChanged += (sender, e) => ShowText(e.WaitingText);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            BeginInvoke(new Action(RunImport));
        }

        private void RunImport()
        {
            _importing = true;
            try
            {
                _importer.Import(_files);
            }
            catch (Exception ex)
            {
                ShowText(txtLog.Text + Environment.NewLine + "Ошибка импорта: " + ex.Message);
            }
            finally
            {
                _importing = false;
            }
            progress.Value = progress.Maximum;
            bClose.Enabled = true;
            AcceptButton = bClose;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Окно закрывается только после импорта.
            if (_importing)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        private void ShowText(string text)
        {
            txtLog.Text = text;
            txtLog.SelectionStart = txtLog.TextLength;
            txtLog.ScrollToCaret();
            Application.DoEvents();
        }

        /// <summary>
        /// Сопоставление строк накладной с товарами справочника в окне CustomConcurForm: сначала
        /// выполняются проходы, названные в alternateConcursionFlags (без них - по коду и по ШК).
        /// true - пользователь подтвердил сопоставление всех строк (links - связки).
        /// </summary>
        public bool CustomGoodsConcurShowForm(IDigitalInvoice invoice, CONTRACTOR supplier, long idStore, bool trustSupplierInfo,
            IDigitalInvoiceImportSecurity security, string alternateConcursionFlags, out List<DigitalInvoiceItemGoodsLink> links)
        {
            using (var form = new CustomConcurForm())
            {
                form.Init(invoice, supplier, idStore, trustSupplierInfo, security, GetConcuredTypes(alternateConcursionFlags));
                bool ok = form.ShowDialog(this) == DialogResult.OK;
                links = new List<DigitalInvoiceItemGoodsLink>(form.Links);
                return ok;
            }
        }

        /// <summary>
        /// Проходы сопоставления по флагам "ByCode,ByName" (имена совпадают с ConcuredType); пустые
        /// флаги - по коду и по ШК.
        /// </summary>
        internal static ConcuredType[] GetConcuredTypes(string alternateConcursionFlags)
        {
            var types = new List<ConcuredType>();
            foreach (var name in (alternateConcursionFlags ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ConcuredType type;
                if (ConcuredTypeDescription.TryParse(name.Trim(), out type) && !types.Contains(type))
                    types.Add(type);
            }
            if (types.Count == 0)
            {
                types.Add(ConcuredType.ByCode);
                types.Add(ConcuredType.ByBarcode);
            }
            return types.ToArray();
        }

        /// <summary>
        /// Ставка НДС поставщика в строке не найдена среди ставок: пользователь выбирает ставку из
        /// taxTypes, она записывается в SUPPLIER_VAT строки. false - отказ, импорт накладной прерывается.
        /// </summary>
        public bool CorrectSupplierVat(INVOICE_ITEM item, ArrayList taxTypes)
        {
            using (var dialog = new Form())
            {
                dialog.Text = "Ставка НДС поставщика";
                dialog.Width = 420;
                dialog.Height = 160;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                var label = new Label { Dock = DockStyle.Top, Height = 40, Text = string.Format("{0}: ставки НДС {1}% нет в справочнике. Выберите ставку:", item.GOODS_NAME, item.SUPPLIER_VAT) };
                var combo = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "NAME" };
                foreach (TAX_TYPE tax in taxTypes)
                    combo.Items.Add(tax);
                var bOk = new Button { Text = "ОК", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                dialog.Controls.Add(bOk);
                dialog.Controls.Add(combo);
                dialog.Controls.Add(label);
                dialog.AcceptButton = bOk;
                if (combo.Items.Count > 0)
                    combo.SelectedIndex = 0;
                if (dialog.ShowDialog(this) != DialogResult.OK || combo.SelectedItem == null)
                    return false;
                item.SUPPLIER_VAT = ((TAX_TYPE)combo.SelectedItem).TAX_RATE;
                return true;
            }
        }
    }
}
