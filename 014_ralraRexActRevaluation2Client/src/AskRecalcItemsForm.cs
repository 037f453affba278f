/*
 * A modal dialog that asks how retail prices should be recalculated and turns the user's choice
 * into one PricingRecalculationType plus an optional decimal, exposed as RecalculationType and
 * SelectedValue. The caller runs Init before showing the dialog. Control2Object reads the controls
 * into recalculationType and SelectedValue. Object2Control writes that state back to the controls,
 * and SetContolsState enables only the inputs that belong to it. The canRaiseEvents flag lets code
 * set controls without re-entering RecalculationTypeChanged. OK reads the controls one last time
 * and closes with DialogResult.OK; Cancel closes through CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ralraRex.CommonEx.Controls;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.ActRevaluation2.Client
{
    public class AskRecalcItemsForm : Form
    {
        /// <summary>
        /// Set to false while code itself changes control state, so RecalculationTypeChanged
        /// returns early and the Control2Object/Object2Control round trip does not re-enter itself.
        /// </summary>
        private bool canRaiseEvents = true;

        /// <summary>
        /// Win32 LoadImage arguments: load an icon, share the system handle, and use the stock
        /// question-mark icon ID.
        /// </summary>
        private const int IMAGE_ICON = 1;
        private const int LR_SHARED = 0x8000;
        private const int OIC_QUES = 32514;

        /// <summary>
        /// The state shared by both directions of sync: Init and Control2Object write it, while
        /// Object2Control, SetContolsState and RecalculationType read it.
        /// </summary>
        private PricingRecalculationType recalculationType;

        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private GroupRadioButton rbModel;
        private GroupRadioButton rbPercent;
        private PictureBox pictureBox1;
        private GroupRadioButton rbPrice;
        private ToolTip toolTip1;
        private GroupRadioButton rbPlusMinus;
        private ralraRexNumericBox nbPercent;
        private GroupRadioButton rbVATPlus;
        private ComboBox cbRecalcEntry;
        private ComboBox cbUpDown;
        private ralraRexNumericBox nbAdd;
        private GroupRadioButton rbAdd;
        private Label label4;
        private GroupRadioButton rbMultiply;
        private ralraRexNumericBox nbMultiply;
        private Label label5;
        private Label label2;
        private GroupBox gbPlusMinus;
        private Panel pPlusMinus;
        private GroupBox groupBox1;
        private GroupRadioButton rbRecent;
        private GroupRadioButton rbAverage;
        private GroupRadioButton rbMinPrice;
        private GroupRadioButton rbMaxPrice;
        private GroupRadioButton rbStorePrice;
        private RadioButton rbSupplierPrice;

        /// <summary>
        /// With hInst 0, an integer ID passed as the name pointer selects a stock system image
        /// rather than one from a module.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr LoadImage(int hInst, IntPtr Name, int type, int x, int y, int flags);

        public AskRecalcItemsForm()
        {
            SelectedValue = 0;
            InitializeComponent();
            // Where there is no user32 (Mono on Linux) the same stock icon comes from SystemIcons.
            try
            {
                IntPtr hIcon = LoadImage(0, (IntPtr)OIC_QUES, IMAGE_ICON, 0, 0, LR_SHARED);
                pictureBox1.Image = Bitmap.FromHicon(hIcon);
            }
            catch (DllNotFoundException)
            {
                pictureBox1.Image = SystemIcons.Question.ToBitmap();
            }
            catch (EntryPointNotFoundException)
            {
                pictureBox1.Image = SystemIcons.Question.ToBitmap();
            }
            try
            {
                // Setting SelectedIndex raises SelectedIndexChanged, so events are suppressed here
                // to keep RecalculationTypeChanged from running while the lists are still being
                // filled.
                canRaiseEvents = false;
                cbUpDown.Items.Clear();
                // One description object per enum value, in the order Enum.GetValues returns them;
                // index 0 becomes the default selection.
                Array enumValues = Enum.GetValues(typeof(RecalcPlusMinus));
                foreach(RecalcPlusMinus value in enumValues)
                    cbUpDown.Items.Add(new RecalcPlusMinusDescription(value));
                if (cbUpDown.Items.Count > 0)
                    cbUpDown.SelectedIndex = 0;
                cbRecalcEntry.Items.Clear();
                enumValues = Enum.GetValues(typeof(RecalcEntry));
                foreach (RecalcEntry value in enumValues)
                    cbRecalcEntry.Items.Add(new RecalcEntryDescription(value));
                if (cbRecalcEntry.Items.Count > 0)
                    cbRecalcEntry.SelectedIndex = 0;
            }
            finally
            {
                canRaiseEvents = true;
            }
        }

        public PricingRecalculationType RecalculationType
        {
            get { return recalculationType; }
        }

        /// <summary>
        /// The number tied to the chosen type: nbPercent for Percent, nbAdd for the add/subtract
        /// types, nbMultiply for the multiply/divide types, and 0 for every other type.
        /// </summary>
        public decimal SelectedValue { get; private set; }

        /// <summary>
        /// Call before showing the dialog. It puts modelName in the title, prefills the percent
        /// box, resets the choice to Model and pushes that to the controls.
        /// </summary>
        public void Init(string modelName, decimal percentDefault)
        {
            this.Text = String.Format("({0}) Пересчитать розничную цену?", modelName);
            nbPercent.Value = percentDefault;
            recalculationType = PricingRecalculationType.Model;
            Object2Control();
        }

        /// <summary>
        /// Each top-level radio is set by comparing against the current type. The combos and the
        /// rbAdd/rbMultiply pair are only touched for the eight plus/minus types, so for other
        /// types they keep their last values and reappear when the user switches back.
        /// </summary>
        private void Object2Control()
        {
            try
            {
                canRaiseEvents = false;
                rbModel.Checked = recalculationType == PricingRecalculationType.Model;
                rbPrice.Checked = recalculationType == PricingRecalculationType.OldPrice;
                rbPercent.Checked = recalculationType == PricingRecalculationType.Percent;
                rbVATPlus.Checked = recalculationType == PricingRecalculationType.VATPlus;

                rbPlusMinus.Checked = recalculationType == PricingRecalculationType.PlusPercent ||
                    recalculationType == PricingRecalculationType.PlusPrice ||
                    recalculationType == PricingRecalculationType.MinusPercent ||
                    recalculationType == PricingRecalculationType.MinusPrice ||
                    recalculationType == PricingRecalculationType.MultiPercent ||
                    recalculationType == PricingRecalculationType.MultiPrice ||
                    recalculationType == PricingRecalculationType.DividePercent ||
                    recalculationType == PricingRecalculationType.DividePrice;
                if (rbPlusMinus.Checked)
                {
                    // Setting SelectedItem to a new object matches a list entry only if the
                    // description type's Equals compares by value; Control2Object relies on the
                    // same equality. Plus and Multi types map to Plus, while Minus and Divide
                    // types map to Minus.
                    cbUpDown.SelectedItem = recalculationType == PricingRecalculationType.PlusPercent ||
                        recalculationType == PricingRecalculationType.PlusPrice || 
                        recalculationType == PricingRecalculationType.MultiPercent ||
                        recalculationType == PricingRecalculationType.MultiPrice ? new RecalcPlusMinusDescription(RecalcPlusMinus.Plus) : new RecalcPlusMinusDescription(RecalcPlusMinus.Minus);
                    // Percent variants select the Adprice entry and Price variants select the
                    // Price entry; for example, DividePrice selects Minus, Price and rbMultiply.
                    cbRecalcEntry.SelectedItem = recalculationType == PricingRecalculationType.PlusPercent ||
                        recalculationType == PricingRecalculationType.MinusPercent ||
                        recalculationType == PricingRecalculationType.MultiPercent ||
                        recalculationType == PricingRecalculationType.DividePercent
                        ? new RecalcEntryDescription(RecalcEntry.Adprice) : new RecalcEntryDescription(RecalcEntry.Price); 
                    rbAdd.Checked = recalculationType == PricingRecalculationType.PlusPercent ||
                        recalculationType == PricingRecalculationType.MinusPercent ||
                        recalculationType == PricingRecalculationType.PlusPrice ||
                        recalculationType == PricingRecalculationType.MinusPrice;
                    rbMultiply.Checked = recalculationType == PricingRecalculationType.MultiPercent ||
                        recalculationType == PricingRecalculationType.DividePercent ||
                        recalculationType == PricingRecalculationType.MultiPrice ||
                        recalculationType == PricingRecalculationType.DividePrice;
                }

                rbRecent.Checked = recalculationType == PricingRecalculationType.MostRecentPrice4Goods;
                rbMinPrice.Checked = recalculationType == PricingRecalculationType.MinPrice4Goods;
                rbMaxPrice.Checked = recalculationType == PricingRecalculationType.MaxPrice4Goods;
                rbAverage.Checked = recalculationType == PricingRecalculationType.AvgPrice4Goods;
                rbStorePrice.Checked = recalculationType == PricingRecalculationType.StorePrice4Goods;
                rbSupplierPrice.Checked = recalculationType == PricingRecalculationType.SupplierPrice;
                // Runs inside the suppressed block, so toggling Enabled cannot fire handlers back
                // into this method.
                SetContolsState();
            }
            finally
            {
                canRaiseEvents = true;
            }
        }

        /// <summary>
        /// Example: for MultiPrice, the two combos, both sub-radios and nbMultiply are enabled,
        /// while nbAdd and nbPercent are disabled. For Model, every input here is disabled.
        /// </summary>
        private void SetContolsState()
        {
            nbPercent.Enabled = recalculationType == PricingRecalculationType.Percent;

            rbAdd.Enabled = rbMultiply.Enabled = 
            cbRecalcEntry.Enabled = cbUpDown.Enabled = recalculationType == PricingRecalculationType.PlusPercent ||
                   recalculationType == PricingRecalculationType.PlusPrice ||
                   recalculationType == PricingRecalculationType.MinusPercent ||
                   recalculationType == PricingRecalculationType.MinusPrice ||
                   recalculationType == PricingRecalculationType.MultiPercent ||
                   recalculationType == PricingRecalculationType.MultiPrice ||
                   recalculationType == PricingRecalculationType.DividePercent ||
                   recalculationType == PricingRecalculationType.DividePrice;

            nbAdd.Enabled = recalculationType == PricingRecalculationType.PlusPercent ||
                   recalculationType == PricingRecalculationType.PlusPrice ||
                   recalculationType == PricingRecalculationType.MinusPercent ||
                   recalculationType == PricingRecalculationType.MinusPrice;

            nbMultiply.Enabled = recalculationType == PricingRecalculationType.MultiPercent ||
                recalculationType == PricingRecalculationType.MultiPrice ||
                recalculationType == PricingRecalculationType.DividePercent ||
                recalculationType == PricingRecalculationType.DividePrice;

        }

        /// <summary>
        /// The numeric boxes raise no handled events, so the values typed into them are only read
        /// into SelectedValue here.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Control2Object();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Shared handler for the option radios and both combos. It derives the type from the
        /// controls, then normalises the controls and their enabled state from that type. Focus
        /// then moves to the number box that belongs to a newly checked add or multiply radio.
        /// </summary>
        private void RecalculationTypeChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the radio being unchecked and during programmatic
            // updates; the flag drops those while code owns the controls.
            if (!canRaiseEvents)
                return;
            Control2Object();
            Object2Control();
            if (sender == rbAdd && rbAdd.Checked)
                nbAdd.Focus();
            if (sender == rbMultiply && rbMultiply.Checked)
                nbMultiply.Focus();
        }
        
        /// <summary>
        /// Starts from Model with value 0 and tests each option in turn. When more than one test
        /// matches, the last one in this method wins.
        /// </summary>
        private void Control2Object()
        {
            SelectedValue = 0;
            recalculationType = PricingRecalculationType.Model;
            if (rbModel.Checked)
                recalculationType = PricingRecalculationType.Model;
            if (rbPrice.Checked)
                recalculationType = PricingRecalculationType.OldPrice;
            if (rbPercent.Checked)
            {
                recalculationType = PricingRecalculationType.Percent;
                SelectedValue = nbPercent.Value;
            }
            if (rbVATPlus.Checked)
                recalculationType = PricingRecalculationType.VATPlus;

            // Direction (Plus/Minus), entry (Adprice/Price) and the add/multiply radio together
            // give eight distinct types. Example: Minus, Price and rbMultiply give DividePrice
            // with SelectedValue taken from nbMultiply, which starts at 2.00. These tests call
            // Equals on SelectedItem, so they depend on the constructor having selected an entry
            // in each combo.
            if (rbPlusMinus.Checked && 
                cbUpDown.SelectedItem.Equals(new RecalcPlusMinusDescription(RecalcPlusMinus.Plus)) &&
                cbRecalcEntry.SelectedItem.Equals(new RecalcEntryDescription(RecalcEntry.Adprice)) &&
                rbAdd.Checked)
            {
                recalculationType = PricingRecalculationType.PlusPercent;
                SelectedValue = nbAdd.Value;
            }
            if (rbPlusMinus.Checked &&
                cbUpDown.SelectedItem.Equals(new RecalcPlusMinusDescription(RecalcPlusMinus.Plus)) &&
                cbRecalcEntry.SelectedItem.Equals(new RecalcEntryDescription(RecalcEntry.Adprice)) &&
                rbMultiply.Checked)
            {
                recalculationType = PricingRecalculationType.MultiPercent;
                SelectedValue = nbMultiply.Value;
            }
            if (rbPlusMinus.Checked &&
                cbUpDown.SelectedItem.Equals(new RecalcPlusMinusDescription(RecalcPlusMinus.Minus)) &&
                cbRecalcEntry.SelectedItem.Equals(new RecalcEntryDescription(RecalcEntry.Adprice)) &&
                rbAdd.Checked)
            {
                recalculationType = PricingRecalculationType.MinusPercent;
                SelectedValue = nbAdd.Value;
            }
            if (rbPlusMinus.Checked &&
                cbUpDown.SelectedItem.Equals(new RecalcPlusMinusDescription(RecalcPlusMinus.Minus)) &&
                cbRecalcEntry.SelectedItem.Equals(new RecalcEntryDescription(RecalcEntry.Adprice)) &&
                rbMultiply.Checked)
            {
                recalculationType = PricingRecalculationType.DividePercent;
                SelectedValue = nbMultiply.Value;
            }
            if (rbPlusMinus.Checked &&
                cbUpDown.SelectedItem.Equals(new RecalcPlusMinusDescription(RecalcPlusMinus.Plus)) &&
                cbRecalcEntry.SelectedItem.Equals(new RecalcEntryDescription(RecalcEntry.Price)) &&
                rbAdd.Checked)
            {
                recalculationType = PricingRecalculationType.PlusPrice;
                SelectedValue = nbAdd.Value;
            }
            if (rbPlusMinus.Checked &&
                cbUpDown.SelectedItem.Equals(new RecalcPlusMinusDescription(RecalcPlusMinus.Plus)) &&
                cbRecalcEntry.SelectedItem.Equals(new RecalcEntryDescription(RecalcEntry.Price)) &&
                rbMultiply.Checked)
            {
                recalculationType = PricingRecalculationType.MultiPrice;
                SelectedValue = nbMultiply.Value;
            }
            if (rbPlusMinus.Checked &&
                cbUpDown.SelectedItem.Equals(new RecalcPlusMinusDescription(RecalcPlusMinus.Minus)) &&
                cbRecalcEntry.SelectedItem.Equals(new RecalcEntryDescription(RecalcEntry.Price)) &&
                rbAdd.Checked)
            {
                recalculationType = PricingRecalculationType.MinusPrice;
                SelectedValue = nbAdd.Value;
            }
            if (rbPlusMinus.Checked &&
                cbUpDown.SelectedItem.Equals(new RecalcPlusMinusDescription(RecalcPlusMinus.Minus)) &&
                cbRecalcEntry.SelectedItem.Equals(new RecalcEntryDescription(RecalcEntry.Price)) &&
                rbMultiply.Checked)
            {
                recalculationType = PricingRecalculationType.DividePrice;
                SelectedValue = nbMultiply.Value;
            }

            // These options carry no number, so SelectedValue keeps whatever the earlier tests
            // left.
            if (rbRecent.Checked)
                recalculationType = PricingRecalculationType.MostRecentPrice4Goods;
            if (rbMaxPrice.Checked)
                recalculationType = PricingRecalculationType.MaxPrice4Goods;
            if (rbAverage.Checked)
                recalculationType = PricingRecalculationType.AvgPrice4Goods;
            if (rbMinPrice.Checked)
                recalculationType = PricingRecalculationType.MinPrice4Goods;
            if (rbStorePrice.Checked)
                recalculationType = PricingRecalculationType.StorePrice4Goods;
            if (rbSupplierPrice.Checked)
                recalculationType = PricingRecalculationType.SupplierPrice;
        }

        /// <summary>
        /// components owns toolTip1, which was created with it as container, so disposing
        /// components releases the tooltip too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires every option radio and both combos to
        /// RecalculationTypeChanged, except rbSupplierPrice, which is only read in Control2Object.
        /// rbModel and rbAdd start checked. The decimal int[] constructor uses scale 2 in its last
        /// element, so 200 becomes 2.00 in nbMultiply.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pictureBox1 = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            this.nbPercent = new ralraRexNumericBox();
            this.cbRecalcEntry = new ComboBox();
            this.cbUpDown = new ComboBox();
            this.nbAdd = new ralraRexNumericBox();
            this.label4 = new Label();
            this.nbMultiply = new ralraRexNumericBox();
            this.label5 = new Label();
            this.label2 = new Label();
            this.gbPlusMinus = new GroupBox();
            this.pPlusMinus = new Panel();
            this.groupBox1 = new GroupBox();
            this.rbAverage = new GroupRadioButton();
            this.rbMinPrice = new GroupRadioButton();
            this.rbMaxPrice = new GroupRadioButton();
            this.rbStorePrice = new GroupRadioButton();
            this.rbRecent = new GroupRadioButton();
            this.rbSupplierPrice = new RadioButton();
            this.rbPercent = new GroupRadioButton();
            this.rbPlusMinus = new GroupRadioButton();
            this.rbVATPlus = new GroupRadioButton();
            this.rbPrice = new GroupRadioButton();
            this.rbModel = new GroupRadioButton();
            this.rbMultiply = new GroupRadioButton();
            this.rbAdd = new GroupRadioButton();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gbPlusMinus.SuspendLayout();
            this.pPlusMinus.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(259, 306);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(340, 306);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(54, 50);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 20000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            // 
            // nbPercent
            // 
            this.nbPercent.BorderStyle = BorderStyle.FixedSingle;
            this.nbPercent.DecimalPlaces = 2;
            this.nbPercent.DecimalSeparator = '.';
            this.nbPercent.Location = new Point(322, 76);
            this.nbPercent.MaxLength = 6;
            this.nbPercent.Name = "nbPercent";
            this.nbPercent.Positive = false;
            this.nbPercent.Size = new Size(39, 20);
            this.nbPercent.TabIndex = 3;
            this.nbPercent.Text = "0.00";
            this.nbPercent.ThousandSeparator = ' ';
            this.nbPercent.TypingMode = default(TypingMode);
            this.nbPercent.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // cbRecalcEntry
            // 
            this.cbRecalcEntry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRecalcEntry.FormattingEnabled = true;
            this.cbRecalcEntry.Location = new Point(190, 14);
            this.cbRecalcEntry.Name = "cbRecalcEntry";
            this.cbRecalcEntry.Size = new Size(162, 21);
            this.cbRecalcEntry.TabIndex = 2;
            this.cbRecalcEntry.SelectedIndexChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // cbUpDown
            // 
            this.cbUpDown.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbUpDown.FormattingEnabled = true;
            this.cbUpDown.Location = new Point(98, 14);
            this.cbUpDown.Name = "cbUpDown";
            this.cbUpDown.Size = new Size(83, 21);
            this.cbUpDown.TabIndex = 0;
            this.cbUpDown.SelectedIndexChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // nbAdd
            // 
            this.nbAdd.BorderStyle = BorderStyle.FixedSingle;
            this.nbAdd.DecimalPlaces = 2;
            this.nbAdd.DecimalSeparator = '.';
            this.nbAdd.Location = new Point(51, 6);
            this.nbAdd.MaxLength = 6;
            this.nbAdd.Name = "nbAdd";
            this.nbAdd.Positive = true;
            this.nbAdd.Size = new Size(38, 20);
            this.nbAdd.TabIndex = 1;
            this.nbAdd.Text = "0.00";
            this.nbAdd.ThousandSeparator = ' ';
            this.nbAdd.TypingMode = default(TypingMode);
            this.nbAdd.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(89, 8);
            this.label4.Name = "label4";
            this.label4.Size = new Size(15, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "%";
            // 
            // nbMultiply
            // 
            this.nbMultiply.BorderStyle = BorderStyle.FixedSingle;
            this.nbMultiply.DecimalPlaces = 2;
            this.nbMultiply.DecimalSeparator = '.';
            this.nbMultiply.Location = new Point(167, 6);
            this.nbMultiply.MaxLength = 6;
            this.nbMultiply.Name = "nbMultiply";
            this.nbMultiply.Positive = true;
            this.nbMultiply.Size = new Size(39, 20);
            this.nbMultiply.TabIndex = 4;
            this.nbMultiply.Text = "2.00";
            this.nbMultiply.ThousandSeparator = ' ';
            this.nbMultiply.TypingMode = default(TypingMode);
            this.nbMultiply.Value = new decimal(new int[] { 200, 0, 0, 131072 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(209, 8);
            this.label5.Name = "label5";
            this.label5.Size = new Size(25, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "раз";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(179, 17);
            this.label2.Name = "label2";
            this.label2.Size = new Size(10, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = ",";
            // 
            // gbPlusMinus
            // 
            this.gbPlusMinus.Controls.Add(this.pPlusMinus);
            this.gbPlusMinus.Controls.Add(this.cbRecalcEntry);
            this.gbPlusMinus.Controls.Add(this.cbUpDown);
            this.gbPlusMinus.Controls.Add(this.label2);
            this.gbPlusMinus.Location = new Point(63, 93);
            this.gbPlusMinus.Name = "gbPlusMinus";
            this.gbPlusMinus.Size = new Size(355, 71);
            this.gbPlusMinus.TabIndex = 5;
            this.gbPlusMinus.TabStop = false;
            // 
            // pPlusMinus
            // 
            this.pPlusMinus.Controls.Add(this.nbMultiply);
            this.pPlusMinus.Controls.Add(this.nbAdd);
            this.pPlusMinus.Controls.Add(this.rbMultiply);
            this.pPlusMinus.Controls.Add(this.label5);
            this.pPlusMinus.Controls.Add(this.label4);
            this.pPlusMinus.Controls.Add(this.rbAdd);
            this.pPlusMinus.Location = new Point(92, 38);
            this.pPlusMinus.Name = "pPlusMinus";
            this.pPlusMinus.Size = new Size(260, 31);
            this.pPlusMinus.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbAverage);
            this.groupBox1.Controls.Add(this.rbMinPrice);
            this.groupBox1.Controls.Add(this.rbMaxPrice);
            this.groupBox1.Controls.Add(this.rbStorePrice);
            this.groupBox1.Controls.Add(this.rbRecent);
            this.groupBox1.Location = new Point(63, 195);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(355, 74);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Одинаковые цена для загруженных товаров";
            // 
            // rbAverage
            // 
            this.rbAverage.AutoSize = true;
            this.rbAverage.Group = 1;
            this.rbAverage.Location = new Point(118, 42);
            this.rbAverage.Name = "rbAverage";
            this.rbAverage.Size = new Size(68, 17);
            this.rbAverage.TabIndex = 3;
            this.rbAverage.TabStop = true;
            this.rbAverage.Text = "Средняя";
            this.rbAverage.UseVisualStyleBackColor = true;
            this.rbAverage.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbMinPrice
            // 
            this.rbMinPrice.AutoSize = true;
            this.rbMinPrice.Group = 1;
            this.rbMinPrice.Location = new Point(192, 42);
            this.rbMinPrice.Name = "rbMinPrice";
            this.rbMinPrice.Size = new Size(96, 17);
            this.rbMinPrice.TabIndex = 4;
            this.rbMinPrice.TabStop = true;
            this.rbMinPrice.Text = "Минимальная";
            this.rbMinPrice.UseVisualStyleBackColor = true;
            this.rbMinPrice.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbMaxPrice
            // 
            this.rbMaxPrice.AutoSize = true;
            this.rbMaxPrice.Group = 1;
            this.rbMaxPrice.Location = new Point(10, 42);
            this.rbMaxPrice.Name = "rbMaxPrice";
            this.rbMaxPrice.Size = new Size(102, 17);
            this.rbMaxPrice.TabIndex = 2;
            this.rbMaxPrice.TabStop = true;
            this.rbMaxPrice.Text = "Максимальная";
            this.rbMaxPrice.UseVisualStyleBackColor = true;
            this.rbMaxPrice.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbStorePrice
            // 
            this.rbStorePrice.AutoSize = true;
            this.rbStorePrice.Group = 1;
            this.rbStorePrice.Location = new Point(118, 19);
            this.rbStorePrice.Name = "rbStorePrice";
            this.rbStorePrice.Size = new Size(96, 17);
            this.rbStorePrice.TabIndex = 1;
            this.rbStorePrice.TabStop = true;
            this.rbStorePrice.Text = "Самая старая";
            this.rbStorePrice.UseVisualStyleBackColor = true;
            this.rbStorePrice.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbRecent
            // 
            this.rbRecent.AutoSize = true;
            this.rbRecent.Group = 1;
            this.rbRecent.Location = new Point(10, 19);
            this.rbRecent.Name = "rbRecent";
            this.rbRecent.Size = new Size(99, 17);
            this.rbRecent.TabIndex = 0;
            this.rbRecent.TabStop = true;
            this.rbRecent.Text = "Самая свежая";
            this.rbRecent.UseVisualStyleBackColor = true;
            this.rbRecent.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbSupplierPrice
            // 
            this.rbSupplierPrice.AutoSize = true;
            this.rbSupplierPrice.Location = new Point(73, 275);
            this.rbSupplierPrice.Name = "rbSupplierPrice";
            this.rbSupplierPrice.Size = new Size(156, 17);
            this.rbSupplierPrice.TabIndex = 8;
            this.rbSupplierPrice.TabStop = true;
            this.rbSupplierPrice.Text = "Переоценить до ЦПсНДС";
            this.rbSupplierPrice.UseVisualStyleBackColor = true;
            // 
            // rbPercent
            // 
            this.rbPercent.AutoSize = true;
            this.rbPercent.Group = 1;
            this.rbPercent.Location = new Point(73, 76);
            this.rbPercent.Name = "rbPercent";
            this.rbPercent.Size = new Size(243, 17);
            this.rbPercent.TabIndex = 2;
            this.rbPercent.Text = "Использовать заданный процент наценки:";
            this.rbPercent.UseVisualStyleBackColor = true;
            this.rbPercent.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbPlusMinus
            // 
            this.rbPlusMinus.AutoSize = true;
            this.rbPlusMinus.Group = 1;
            this.rbPlusMinus.Location = new Point(73, 109);
            this.rbPlusMinus.Name = "rbPlusMinus";
            this.rbPlusMinus.Size = new Size(86, 17);
            this.rbPlusMinus.TabIndex = 4;
            this.rbPlusMinus.Text = "Произвести";
            this.rbPlusMinus.UseVisualStyleBackColor = true;
            this.rbPlusMinus.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbVATPlus
            // 
            this.rbVATPlus.AutoSize = true;
            this.rbVATPlus.Group = 1;
            this.rbVATPlus.Location = new Point(73, 172);
            this.rbVATPlus.Name = "rbVATPlus";
            this.rbVATPlus.Size = new Size(86, 17);
            this.rbVATPlus.TabIndex = 6;
            this.rbVATPlus.Text = "НДС сверху";
            this.rbVATPlus.UseVisualStyleBackColor = true;
            this.rbVATPlus.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbPrice
            // 
            this.rbPrice.AutoSize = true;
            this.rbPrice.Group = 1;
            this.rbPrice.Location = new Point(73, 48);
            this.rbPrice.Name = "rbPrice";
            this.rbPrice.Size = new Size(236, 17);
            this.rbPrice.TabIndex = 1;
            this.rbPrice.Text = "Оставить розничную цену без изменений";
            this.rbPrice.UseVisualStyleBackColor = true;
            this.rbPrice.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbModel
            // 
            this.rbModel.AutoSize = true;
            this.rbModel.Checked = true;
            this.rbModel.Group = 1;
            this.rbModel.Location = new Point(73, 12);
            this.rbModel.Name = "rbModel";
            this.rbModel.Size = new Size(232, 30);
            this.rbModel.TabIndex = 0;
            this.rbModel.TabStop = true;
            this.rbModel.Text = "Использовать параметры по умолчанию\r\nв модели ценообразования";
            this.rbModel.UseVisualStyleBackColor = true;
            this.rbModel.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbMultiply
            // 
            this.rbMultiply.AutoSize = true;
            this.rbMultiply.Group = 2;
            this.rbMultiply.Location = new Point(134, 6);
            this.rbMultiply.Name = "rbMultiply";
            this.rbMultiply.Size = new Size(31, 17);
            this.rbMultiply.TabIndex = 3;
            this.rbMultiply.Text = "в";
            this.rbMultiply.UseVisualStyleBackColor = true;
            this.rbMultiply.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // rbAdd
            // 
            this.rbAdd.AutoSize = true;
            this.rbAdd.Checked = true;
            this.rbAdd.Group = 2;
            this.rbAdd.Location = new Point(10, 6);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new Size(37, 17);
            this.rbAdd.TabIndex = 0;
            this.rbAdd.TabStop = true;
            this.rbAdd.Text = "на";
            this.rbAdd.UseVisualStyleBackColor = true;
            this.rbAdd.CheckedChanged += new EventHandler(this.RecalculationTypeChanged);
            // 
            // AskRecalcItemsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(421, 341);
            this.ControlBox = false;
            this.Controls.Add(this.rbSupplierPrice);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.nbPercent);
            this.Controls.Add(this.rbPercent);
            this.Controls.Add(this.rbPlusMinus);
            this.Controls.Add(this.rbVATPlus);
            this.Controls.Add(this.rbPrice);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.rbModel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbPlusMinus);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskRecalcItemsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Пересчитать розничную цену?";
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gbPlusMinus.ResumeLayout(false);
            this.gbPlusMinus.PerformLayout();
            this.pPlusMinus.ResumeLayout(false);
            this.pPlusMinus.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
