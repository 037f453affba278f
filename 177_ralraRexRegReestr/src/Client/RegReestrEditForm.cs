/*
 * Edits one price register entry in a two-column table of captioned fields built in code. The base
 * form calls Object2Control to load the entry, Control2Object to write it back, SetControlsState
 * to switch between view and edit, and ValidateObject before saving. DateTime.MinValue serves as
 * the empty date and maps to the picker's check box in both directions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.RegReestr.BusinessObjects;

namespace ralraRex.RegReestr.Client
{
    /// <summary>
    /// Запись госреестра цен: наименования, форма выпуска, производитель, штрих-код, цены и
    /// решение о регистрации цены.
    /// </summary>
    public class RegReestrEditForm : BaseForm, IBaseFormMethods
    {
        private TableLayoutPanel tlpFields;
        private TextBox tMnn;
        private TextBox tTn;
        private TextBox tLekFormS;
        private TextBox tLekForm;
        private TextBox tProducer;
        private NumericUpDown nUnitsCount;
        private TextBox tBarcode;
        private CheckBox chkLocal;
        private NumericUpDown nPriceC;
        private TextBox tCurrency;
        private NumericUpDown nPrice;
        private NumericUpDown nMaxPriceSal;
        private TextBox tIssueNum;
        private DateTimePicker dtpDateStart;

        public RegReestrEditForm()
        {
            InitializeComponent();
            DisableNextPrevButtons();
        }

        public string DocumentType
        {
            get { return "Запись госреестра цен"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            REG_REESTR r = (REG_REESTR)editObject;
            tMnn.Text = r.MNN;
            tTn.Text = r.TN;
            tLekFormS.Text = r.LEK_FORM_S;
            tLekForm.Text = r.LEK_FORM;
            tProducer.Text = r.PRODUCER;
            // This NumericUpDown keeps its default minimum of 0 and throws on anything lower, so a
            // negative count is shown as 0.
            nUnitsCount.Value = Math.Max(0, r.UNITS_COUNT);
            tBarcode.Text = r.BARCODE;
            chkLocal.Checked = r.IS_LOCAL;
            // Price controls accept -100000000 to 100000000 with two decimals, and assigning a
            // value outside that range throws.
            nPriceC.Value = r.PRICE_C;
            tCurrency.Text = r.CURRENCY;
            nPrice.Value = r.PRICE;
            nMaxPriceSal.Value = r.MAX_PRICE_SAL;
            tIssueNum.Text = r.ISSUE_NUM;
            // The picker cannot hold DateTime.MinValue. An empty date therefore shows as an
            // unchecked picker set to today, and Control2Object turns the unchecked state back
            // into MinValue.
            dtpDateStart.Checked = r.DATE_START != DateTime.MinValue;
            dtpDateStart.Value = r.DATE_START != DateTime.MinValue ? r.DATE_START : DateTime.Today;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            REG_REESTR r = (REG_REESTR)editObject;
            r.MNN = tMnn.Text.Trim();
            r.TN = tTn.Text.Trim();
            r.LEK_FORM_S = tLekFormS.Text.Trim();
            r.LEK_FORM = tLekForm.Text.Trim();
            r.PRODUCER = tProducer.Text.Trim();
            r.UNITS_COUNT = (int)nUnitsCount.Value;
            r.BARCODE = tBarcode.Text.Trim();
            r.IS_LOCAL = chkLocal.Checked;
            r.PRICE_C = nPriceC.Value;
            r.CURRENCY = tCurrency.Text.Trim();
            r.PRICE = nPrice.Value;
            r.MAX_PRICE_SAL = nMaxPriceSal.Value;
            r.ISSUE_NUM = tIssueNum.Text.Trim();
            // Only the date part is kept, so any time of day in the picker is dropped.
            r.DATE_START = dtpDateStart.Checked ? dtpDateStart.Value.Date : DateTime.MinValue;
        }

        public void SetControlsState(bool canModify)
        {
            // Only the field table's controls are toggled, so the base form's own buttons are
            // untouched.
            foreach (Control control in tlpFields.Controls)
            {
                if (!(control is Label))
                    control.Enabled = canModify;
            }
        }

        /// <summary>
        /// An entry needs its trade name.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // The check reads the object rather than the text box. A name of only spaces fails
            // here only if Control2Object has already trimmed it into the object.
            if (string.IsNullOrEmpty(((REG_REESTR)editObject).TN))
            {
                MessageBox.Show(this, "Не указано торговое наименование", DocumentType, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tTn.Focus();
                return false;
            }
            return true;
        }

        private T AddField<T>(string caption, T control) where T : Control
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            // Only text boxes are widened to 380. Other controls keep the width they were created
            // with.
            if (control is TextBox)
                control.Width = 380;
            // With two columns, each label and its control fill one table row, so the order of
            // calls sets the order of rows.
            tlpFields.Controls.Add(label);
            tlpFields.Controls.Add(control);
            return control;
        }

        private static NumericUpDown Money()
        {
            return new NumericUpDown { DecimalPlaces = 2, Minimum = -100000000m, Maximum = 100000000m, Width = 120 };
        }

        private void InitializeComponent()
        {
            tlpFields = new TableLayoutPanel();
            SuspendLayout();

            tlpFields.ColumnCount = 2;
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFields.Dock = DockStyle.Fill;
            tlpFields.Padding = new Padding(6);
            tlpFields.AutoScroll = true;

            tMnn = AddField("МНН:", new TextBox());
            tTn = AddField("Торговое наименование:", new TextBox());
            tLekFormS = AddField("Форма выпуска (кратко):", new TextBox());
            tLekForm = AddField("Лекарственная форма:", new TextBox());
            tProducer = AddField("Производитель:", new TextBox());
            nUnitsCount = AddField("Количество в упаковке:", new NumericUpDown { Maximum = 100000, Width = 120 });
            tBarcode = AddField("Штрих-код:", new TextBox());
            chkLocal = AddField(string.Empty, new CheckBox { Text = "Отечественный", AutoSize = true });
            nPriceC = AddField("Цена в валюте:", Money());
            tCurrency = AddField("Валюта:", new TextBox());
            nPrice = AddField("Зарегистрированная цена:", Money());
            nMaxPriceSal = AddField("Предельная розничная цена:", Money());
            tIssueNum = AddField("Номер решения:", new TextBox());
            dtpDateStart = AddField("Дата регистрации:", new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Width = 120 });

            ClientSize = new Size(600, 470);
            Controls.Add(tlpFields);
            tlpFields.BringToFront();
            Name = "RegReestrEditForm";
            ResumeLayout(false);
        }
    }
}
