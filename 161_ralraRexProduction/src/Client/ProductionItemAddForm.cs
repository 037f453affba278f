/*
 * Edits one recipe component in a modal dialog. Init copies the component's quantity, scaling
 * ratio and analog mode into the controls, and bOK_Click writes them back and closes with OK;
 * Cancel leaves the component untouched. The scaling ratio picker is given the component's goods
 * through BeforePluginShow, and the analog combo lists the fixed AnalogTypes entries.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.ScalingRatio;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client
{
    /// <summary>
    /// Добавление компонента в рецептуру производимого товара: количество на единицу продукции,
    /// единица измерения (коэффициент пересчета) и какие аналоги можно подбирать. Изменения
    /// пишутся в компонент только по кнопке ОК.
    /// </summary>
    public class ProductionItemAddForm : Form
    {
        private PRODUCTION_CALCULATION_CARD_ITEM _item;

        private TableLayoutPanel tlpFields;
        private Label lGoods;
        private NumericUpDown nQuantity;
        private ucScalingRatioSelect ucScalingRatio;
        private ComboBox cbAnalog;
        private Panel pFooter;
        private Button bOK;
        private Button bCancel;

        /// <summary>
        /// This order is the order of the combo items. Each item shows its text through ToString,
        /// and CanConcurAnalog stores the chosen enum value as an int.
        /// </summary>
        private static readonly object[] AnalogTypes =
        {
            new AnalogTypeItem(EGoodsAnalogType.None, "Только этот товар"),
            new AnalogTypeItem(EGoodsAnalogType.SameGoodsClassifier, "Товары того же классификатора"),
            new AnalogTypeItem(EGoodsAnalogType.TradeNameOnly, "Товары того же торгового наименования"),
            new AnalogTypeItem(EGoodsAnalogType.TradeNameAndGoodsClassifier, "Торговое наименование или классификатор")
        };

        public ProductionItemAddForm()
        {
            InitializeComponent();
        }

        public void Init(PRODUCTION_CALCULATION_CARD_ITEM item)
        {
            _item = item;
            lGoods.Text = item.Code + "\r\n" + item.Name + "\r\n" + item.Producer;
            // Weighed goods show three decimals and other goods show whole numbers.
            nQuantity.DecimalPlaces = item.IsWeight ? 3 : 0;
            // The stored quantity is clamped to 0..999999, the control's range, because setting
            // Value outside Minimum and Maximum throws; for example, -1 shows as 0 and 2000000 as
            // 999999.
            nQuantity.Value = Math.Min(nQuantity.Maximum, Math.Max(0, item.Quantity));
            if (item.IdScalingRatio != 0)
                ucScalingRatio.Id = item.IdScalingRatio;
            // An unknown CanConcurAnalog makes FindIndex return -1, which Math.Max turns into
            // index 0, "Только этот товар".
            cbAnalog.SelectedIndex = Math.Max(0, Array.FindIndex(AnalogTypes, a => (int)((AnalogTypeItem)a).Type == item.CanConcurAnalog));
        }

        /// <summary>
        /// A component is added with a positive quantity only.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open on a zero quantity because DialogResult is not set on this
            // path.
            if (nQuantity.Value <= 0)
            {
                MessageBox.Show(this, "Количество компонента должно быть больше нуля", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                nQuantity.Focus();
                return;
            }
            _item.Quantity = nQuantity.Value;
            // With no unit picked, the component keeps its previous unit fields. A picked unit
            // with missing details gets empty text and a numerator and denominator of 0.
            if (ucScalingRatio.Id != 0)
            {
                _item.IdScalingRatio = ucScalingRatio.Id;
                _item.ScalingRatio = ucScalingRatio.Value != null ? ucScalingRatio.Value.Text : string.Empty;
                _item.Numerator = ucScalingRatio.ScalingRatio != null ? ucScalingRatio.ScalingRatio.NUMERATOR : 0;
                _item.Denominator = ucScalingRatio.ScalingRatio != null ? ucScalingRatio.ScalingRatio.DENOMINATOR : 0;
            }
            _item.CanConcurAnalog = (int)((AnalogTypeItem)cbAnalog.SelectedItem).Type;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        private void OnBeforeScalingRatioShow(object sender, ScalingRatioCancelEventArgs e)
        {
            e.IdGoods = _item.IdGoods;
        }

        private class AnalogTypeItem
        {
            public AnalogTypeItem(EGoodsAnalogType type, string text)
            {
                Type = type;
                Text = text;
            }

            public EGoodsAnalogType Type { get; private set; }

            private string Text { get; set; }

            public override string ToString()
            {
                return Text;
            }
        }

        private void AddRow(string caption, Control control)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            tlpFields.Controls.Add(label);
            tlpFields.Controls.Add(control);
        }

        private void InitializeComponent()
        {
            tlpFields = new TableLayoutPanel();
            lGoods = new Label();
            nQuantity = new NumericUpDown();
            ucScalingRatio = new ucScalingRatioSelect();
            cbAnalog = new ComboBox();
            pFooter = new Panel();
            bOK = new Button();
            bCancel = new Button();
            SuspendLayout();

            tlpFields.ColumnCount = 2;
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpFields.Dock = DockStyle.Fill;
            tlpFields.Padding = new Padding(6);

            lGoods.AutoSize = true;
            nQuantity.Maximum = 999999m;
            nQuantity.Width = 120;
            ucScalingRatio.Width = 250;
            ucScalingRatio.BeforePluginShow += OnBeforeScalingRatioShow;
            cbAnalog.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAnalog.Width = 250;
            cbAnalog.Items.AddRange(AnalogTypes);

            AddRow("Товар:", lGoods);
            AddRow("Количество:", nQuantity);
            AddRow("Ед. измерения:", ucScalingRatio);
            AddRow("Аналоги:", cbAnalog);

            bOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bOK.Location = new Point(232, 3);
            bOK.Size = new Size(75, 23);
            bOK.Text = "ОК";
            bOK.Click += bOK_Click;

            bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(313, 3);
            bCancel.Size = new Size(75, 23);
            bCancel.Text = "Отмена";

            pFooter.Dock = DockStyle.Bottom;
            pFooter.Height = 30;
            pFooter.Controls.Add(bOK);
            pFooter.Controls.Add(bCancel);

            AcceptButton = bOK;
            CancelButton = bCancel;
            ClientSize = new Size(391, 190);
            Controls.Add(tlpFields);
            Controls.Add(pFooter);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Компонент рецептуры";
            ResumeLayout(false);
        }
    }
}
