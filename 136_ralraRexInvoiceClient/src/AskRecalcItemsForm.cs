/*
 * A modal dialog asks how retail prices should be recalculated: from the pricing model defaults,
 * kept unchanged, with a given markup percent, or replaced by the last retail price. Init must run
 * before the dialog is shown. It sets the default percent, selects the model option and fills the
 * ordered checklist with last-lot groups. The OK handler copies the chosen option and percent into
 * fields exposed by RecalculationType and Percent. Groups and CheckLastRetailPrice read the
 * controls directly when they are called, so they reflect the list order and check marks at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ralraRex.Pricing.Client;
using ralraRex.Pricing.Compilation;

using CommonEx = ralraRex.CommonEx;

namespace ralraRex.Invoice.Client
{
    public class  AskRecalcItemsForm : Form
    {
        /// <summary>
        /// Shown by checkedListBoxSequence_MouseHover only while the cursor is over the group whose
        /// GROUP_ID is 1.
        /// </summary>
        private const string hint1 = "Поиск последней розничной цены ограничивается складом, на котором находится приходная накладная.";

        /// <summary>
        /// Assigned only in btnOK_Click, so after Cancel it keeps its previous value.
        /// </summary>
        private PricingRecalculationType recalculationType;
        private decimal percent;

        private System.ComponentModel.IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private RadioButton rbModel;
        private RadioButton rbPercent;
        private Label label1;
        private RadioButton rbPrice;
        private RadioButton rbLastPrice;
        private CheckedListBox checkedListBoxSequence;
        private Label labelSequenceQuestion;
        private Button bUp;
        private System.Windows.Forms.GroupBox groupBoxSequence;
        private Button bDown;
        private CommonEx.Controls.ralraRexNumericBox sdPercent;
        private DevExpress.XtraEditors.PictureEdit pictureEditQuestion;
        private DevExpress.Utils.ToolTipController toolTipController;
        private System.Windows.Forms.CheckBox checkBoxCheckLastRetailPrice;

        public AskRecalcItemsForm()
        {
            InitializeComponent();
        }

        public PricingRecalculationType RecalculationType
        {
            get { return recalculationType; }
        }

        public decimal Percent
        {
            get { return percent; }
        }

        /// <summary>
        /// Empty unless the last-price option was confirmed. Otherwise it returns the checked
        /// groups in their on-screen order, with PRIORITY set to the list index, unchecked rows
        /// included in the count. Example: A checked, B unchecked, C checked gives A with priority
        /// 0 and C with priority 2.
        /// </summary>
        public List<LAST_LOT_GROUP> Groups
        {
            get 
            {
                var groups = new List<LAST_LOT_GROUP>();

                if (RecalculationType != PricingRecalculationType.LastPrice)
                {
                    return groups;
                }
                else
                {
                    for (int i = 0; i < checkedListBoxSequence.Items.Count; i++)
                    {
                        if (checkedListBoxSequence.GetItemChecked(i))
                        {
                            LAST_LOT_GROUP g = (LAST_LOT_GROUP)checkedListBoxSequence.Items[i];
                            g.PRIORITY = i;
                            groups.Add(g);
                        }
                    }
                    return groups;
                }
                

            }
        }

        public bool CheckLastRetailPrice
        {
            get { return checkBoxCheckLastRetailPrice.Checked; }
        }

        /// <summary>
        /// Call before ShowDialog. It replaces the designer's placeholder items with real groups
        /// and resets the option to the pricing model.
        /// </summary>
        public void Init(decimal percentDefault)
        {
            percent = percentDefault;
            sdPercent.Value = percent;
            // The percent box is editable only while the percent option is selected (see
            // rbPercent_CheckedChanged).
            sdPercent.Enabled = false;
            rbModel.Checked = true;

            var lastLotGroups = new CachedPricingBl().GetLastLotInfoGroups();
            // Ascending PRIORITY makes the initial list order match the stored application order.
            // Every group is added checked.
            lastLotGroups.Sort((a, b) => a.PRIORITY.CompareTo(b.PRIORITY));
            checkedListBoxSequence.Items.Clear();
            lastLotGroups.ForEach(g => checkedListBoxSequence.Items.Add(g, true));
        }




        /// <summary>
        /// The four radio buttons share the form as their container, so at most one branch applies.
        /// The percent is copied even when another option is chosen.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rbModel.Checked)
            {
                recalculationType = PricingRecalculationType.Model;
            }

            if (rbPrice.Checked)
            {
                recalculationType = PricingRecalculationType.Price;
            }

            if (rbPercent.Checked)
            {
                recalculationType = PricingRecalculationType.Percent;
            }

            if (rbLastPrice.Checked)
            {
                recalculationType = PricingRecalculationType.LastPrice;
            }

            percent = sdPercent.Value;

            // Setting DialogResult closes the modal dialog. The OK button has no DialogResult of
            // its own, so this line is what ends the dialog.
            DialogResult = DialogResult.OK;
        }

        private void rbPercent_CheckedChanged(object sender, EventArgs e)
        {
            sdPercent.Enabled = rbPercent.Checked;
            
        }

        private void rbLastPrice_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment enables the ordering controls and shows the "?" label only
            // while the last-price option is selected.
            labelSequenceQuestion.Visible = checkBoxCheckLastRetailPrice.Enabled = groupBoxSequence.Enabled = checkedListBoxSequence.Enabled = bUp.Enabled = bDown.Enabled = rbLastPrice.Checked;
            // Selecting the first row gives the up/down buttons something to move straight away.
            if (checkedListBoxSequence.Items.Count > 0)
                checkedListBoxSequence.SelectedIndex = 0;
            return;
        }

        /// <summary>
        /// Swaps the selected row with the one below it by removing the lower neighbour and
        /// reinserting it above. The check states captured beforehand are reapplied so each group
        /// keeps its own mark, and the moved group stays selected.
        /// </summary>
        private void bDown_Click(object sender, EventArgs e)
        {
            // With no selection or the last row selected, there is nothing below to swap with.
            if (checkedListBoxSequence.SelectedIndex == -1 || checkedListBoxSequence.SelectedIndex == checkedListBoxSequence.Items.Count - 1)
            {
                return;
            }
            LAST_LOT_GROUP sel = (LAST_LOT_GROUP)checkedListBoxSequence.SelectedItem;
            int i = checkedListBoxSequence.SelectedIndex;
            bool in1 = checkedListBoxSequence.GetItemChecked(i);
            LAST_LOT_GROUP inv = (LAST_LOT_GROUP)checkedListBoxSequence.Items[checkedListBoxSequence.SelectedIndex + 1];
            bool in2 = checkedListBoxSequence.GetItemChecked(checkedListBoxSequence.SelectedIndex + 1);
            checkedListBoxSequence.Items.Remove(inv);
            checkedListBoxSequence.Items.Insert(i, inv);

            checkedListBoxSequence.SetItemChecked(checkedListBoxSequence.SelectedIndex, in1);
            checkedListBoxSequence.SetItemChecked(checkedListBoxSequence.SelectedIndex - 1, in2);
            checkedListBoxSequence.SelectedItem = sel;


        }

        /// <summary>
        /// Moves the selected row up one place. Example: selected at index 2, i is 1; the row is
        /// reinserted at 1 and the former row 1 shifts to 2.
        /// </summary>
        private void bUp_Click(object sender, EventArgs e)
        {
            if (checkedListBoxSequence.SelectedIndex == -1 || checkedListBoxSequence.SelectedIndex == 0) 
            {
                return;
            }
            LAST_LOT_GROUP sel = (LAST_LOT_GROUP)checkedListBoxSequence.SelectedItem;
            int i = checkedListBoxSequence.SelectedIndex - 1;
            bool in1 = checkedListBoxSequence.GetItemChecked(checkedListBoxSequence.SelectedIndex);
            LAST_LOT_GROUP inv = (LAST_LOT_GROUP)checkedListBoxSequence.SelectedItem;
            bool in2 = checkedListBoxSequence.GetItemChecked(i);
            checkedListBoxSequence.Items.Remove(inv);
            checkedListBoxSequence.Items.Insert(i, inv);

            // Index i+1 now holds the former neighbour, so it gets in2, and the moved row at i
            // gets in1.
            checkedListBoxSequence.SetItemChecked(i + 1, in2);
            checkedListBoxSequence.SetItemChecked(i, in1);
            checkedListBoxSequence.SelectedItem = sel;

        }

        private void checkedListBoxSequence_MouseHover(object sender, EventArgs e)
        {

            // Cursor.Position is in screen coordinates and must be converted before
            // IndexFromPoint. IndexFromPoint returns -1 when the point is over no item.
            var pt = Cursor.Position;
            pt = checkedListBoxSequence.PointToClient(pt); 
            int i = checkedListBoxSequence.IndexFromPoint(pt);
            if (i >= 0)
            {
                var g = (LAST_LOT_GROUP)checkedListBoxSequence.Items[i];
                if (g.GROUP_ID == 1)
                {
                    toolTipController.ShowHint(AskRecalcItemsForm.hint1, Cursor.Position);
                    return;
                }
                else
                    toolTipController.HideHint();
            }
            else
                toolTipController.HideHint();   
           
        }

        /// <summary>
        /// Hides any warehouse hint left open by the hover handler.
        /// </summary>
        private void checkedListBoxSequence_MouseLeave(object sender, EventArgs e)
        {
            toolTipController.HideHint();
        }

        /// <summary>
        /// Освобождение неуправляемых ресурсов
        /// </summary>
        /// <param name="disposing">/// <see langword="true"/> если управляемые ресурсы должны быть удалены; иначе, <see langword="false"/>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sequence controls start disabled and the "?" label hidden. Cancel closes through its
        /// DialogResult, while OK relies on btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AskRecalcItemsForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rbModel = new System.Windows.Forms.RadioButton();
            this.rbPercent = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rbPrice = new System.Windows.Forms.RadioButton();
            this.rbLastPrice = new System.Windows.Forms.RadioButton();
            this.checkedListBoxSequence = new System.Windows.Forms.CheckedListBox();
            this.labelSequenceQuestion = new System.Windows.Forms.Label();
            this.bUp = new System.Windows.Forms.Button();
            this.groupBoxSequence = new System.Windows.Forms.GroupBox();
            this.checkBoxCheckLastRetailPrice = new System.Windows.Forms.CheckBox();
            this.bDown = new System.Windows.Forms.Button();
            this.pictureEditQuestion = new DevExpress.XtraEditors.PictureEdit();
            this.sdPercent = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.groupBoxSequence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditQuestion.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(243, 278);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(324, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // rbModel
            // 
            this.rbModel.AutoSize = true;
            this.rbModel.Checked = true;
            this.rbModel.Location = new System.Drawing.Point(73, 12);
            this.rbModel.Name = "rbModel";
            this.rbModel.Size = new System.Drawing.Size(283, 30);
            this.rbModel.TabIndex = 0;
            this.rbModel.TabStop = true;
            this.rbModel.Text = "Пересчитать, используя параметры по умолчанию\r\nв модели ценообразования";
            this.rbModel.UseVisualStyleBackColor = true;
            // 
            // rbPercent
            // 
            this.rbPercent.AutoSize = true;
            this.rbPercent.Location = new System.Drawing.Point(73, 68);
            this.rbPercent.Name = "rbPercent";
            this.rbPercent.Size = new System.Drawing.Size(291, 17);
            this.rbPercent.TabIndex = 2;
            this.rbPercent.Text = "Пересчитать, используя заданный процент наценки";
            this.rbPercent.UseVisualStyleBackColor = true;
            this.rbPercent.CheckedChanged += new System.EventHandler(this.rbPercent_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(73, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Процент наценки:";
            // 
            // rbPrice
            // 
            this.rbPrice.AutoSize = true;
            this.rbPrice.Location = new System.Drawing.Point(73, 45);
            this.rbPrice.Name = "rbPrice";
            this.rbPrice.Size = new System.Drawing.Size(236, 17);
            this.rbPrice.TabIndex = 1;
            this.rbPrice.Text = "Оставить розничную цену без изменений";
            this.rbPrice.UseVisualStyleBackColor = true;
            // 
            // rbLastPrice
            // 
            this.rbLastPrice.AutoSize = true;
            this.rbLastPrice.Location = new System.Drawing.Point(73, 117);
            this.rbLastPrice.Name = "rbLastPrice";
            this.rbLastPrice.Size = new System.Drawing.Size(304, 17);
            this.rbLastPrice.TabIndex = 5;
            this.rbLastPrice.Text = "Пересчитать и подставить последнюю розничную цену";
            this.rbLastPrice.UseVisualStyleBackColor = true;
            this.rbLastPrice.CheckedChanged += new System.EventHandler(this.rbLastPrice_CheckedChanged);
            // 
            // checkedListBoxSequence
            // 
            this.checkedListBoxSequence.Enabled = false;
            this.checkedListBoxSequence.FormattingEnabled = true;
            this.checkedListBoxSequence.Items.AddRange(new object[] {
            "1.",
            "2.",
            "3."});
            this.checkedListBoxSequence.Location = new System.Drawing.Point(6, 17);
            this.checkedListBoxSequence.Name = "checkedListBoxSequence";
            this.checkedListBoxSequence.Size = new System.Drawing.Size(254, 79);
            this.checkedListBoxSequence.TabIndex = 0;
            this.checkedListBoxSequence.MouseLeave += new System.EventHandler(this.checkedListBoxSequence_MouseLeave);
            this.checkedListBoxSequence.MouseHover += new System.EventHandler(this.checkedListBoxSequence_MouseHover);
            // 
            // labelSequenceQuestion
            // 
            this.labelSequenceQuestion.AutoSize = true;
            this.labelSequenceQuestion.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelSequenceQuestion.ForeColor = System.Drawing.Color.White;
            this.labelSequenceQuestion.Location = new System.Drawing.Point(146, 1);
            this.labelSequenceQuestion.MaximumSize = new System.Drawing.Size(13, 13);
            this.labelSequenceQuestion.MinimumSize = new System.Drawing.Size(13, 13);
            this.labelSequenceQuestion.Name = "labelSequenceQuestion";
            this.labelSequenceQuestion.Size = new System.Drawing.Size(13, 13);
            this.labelSequenceQuestion.TabIndex = 12;
            this.labelSequenceQuestion.Text = "?";
            this.toolTipController.SetToolTip(this.labelSequenceQuestion, "Сначала применяется первая по списку выбранная цена");
            this.toolTipController.SetToolTipIconType(this.labelSequenceQuestion, DevExpress.Utils.ToolTipIconType.Hand);
            this.labelSequenceQuestion.Visible = false;
            // 
            // bUp
            // 
            this.bUp.Enabled = false;
            this.bUp.Location = new System.Drawing.Point(266, 35);
            this.bUp.Name = "bUp";
            this.bUp.Size = new System.Drawing.Size(26, 23);
            this.bUp.TabIndex = 1;
            this.bUp.Text = "/\\";
            this.bUp.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.bUp.UseVisualStyleBackColor = true;
            this.bUp.Click += new System.EventHandler(this.bUp_Click);
            // 
            // groupBoxSequence
            // 
            this.groupBoxSequence.Controls.Add(this.checkBoxCheckLastRetailPrice);
            this.groupBoxSequence.Controls.Add(this.bDown);
            this.groupBoxSequence.Controls.Add(this.checkedListBoxSequence);
            this.groupBoxSequence.Controls.Add(this.bUp);
            this.groupBoxSequence.Controls.Add(this.labelSequenceQuestion);
            this.groupBoxSequence.Location = new System.Drawing.Point(76, 140);
            this.groupBoxSequence.Name = "groupBoxSequence";
            this.groupBoxSequence.Size = new System.Drawing.Size(301, 129);
            this.groupBoxSequence.TabIndex = 7;
            this.groupBoxSequence.TabStop = false;
            this.groupBoxSequence.Text = "Очередность применения";
            // 
            // checkBoxCheckLastRetailPrice
            // 
            this.checkBoxCheckLastRetailPrice.AutoSize = true;
            this.checkBoxCheckLastRetailPrice.Enabled = false;
            this.checkBoxCheckLastRetailPrice.Location = new System.Drawing.Point(6, 102);
            this.checkBoxCheckLastRetailPrice.Name = "checkBoxCheckLastRetailPrice";
            this.checkBoxCheckLastRetailPrice.Size = new System.Drawing.Size(211, 17);
            this.checkBoxCheckLastRetailPrice.TabIndex = 8;
            this.checkBoxCheckLastRetailPrice.Text = "Учитывать текущую розничную цену";
            this.toolTipController.SetToolTip(this.checkBoxCheckLastRetailPrice, "Если последняя розничная цена меньше текущей, рассчитанной по модели ценообразования, то последняя розничная цена не применяется.");
            this.toolTipController.SetToolTipIconType(this.checkBoxCheckLastRetailPrice, DevExpress.Utils.ToolTipIconType.Hand);
            this.checkBoxCheckLastRetailPrice.UseVisualStyleBackColor = true;
            // 
            // bDown
            // 
            this.bDown.Enabled = false;
            this.bDown.Location = new System.Drawing.Point(266, 57);
            this.bDown.Name = "bDown";
            this.bDown.Size = new System.Drawing.Size(26, 23);
            this.bDown.TabIndex = 2;
            this.bDown.Text = "\\/";
            this.bDown.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bDown.UseVisualStyleBackColor = true;
            this.bDown.Click += new System.EventHandler(this.bDown_Click);
            // 
            // pictureEditQuestion
            // 
            this.pictureEditQuestion.EditValue = ((object)(resources.GetObject("pictureEditQuestion.EditValue")));
            this.pictureEditQuestion.Location = new System.Drawing.Point(12, 12);
            this.pictureEditQuestion.Name = "pictureEditQuestion";
            this.pictureEditQuestion.Properties.AllowFocused = false;
            this.pictureEditQuestion.Properties.AllowScrollOnMouseWheel = DevExpress.Utils.DefaultBoolean.False;
            this.pictureEditQuestion.Properties.AllowZoomOnMouseWheel = DevExpress.Utils.DefaultBoolean.False;
            this.pictureEditQuestion.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.pictureEditQuestion.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditQuestion.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditQuestion.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditQuestion.Properties.ShowMenu = false;
            this.pictureEditQuestion.Size = new System.Drawing.Size(50, 50);
            this.pictureEditQuestion.TabIndex = 16;
            // 
            // sdPercent
            // 
            this.sdPercent.BackColor = System.Drawing.SystemColors.Window;
            this.sdPercent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sdPercent.DecimalPlaces = 2;
            this.sdPercent.DecimalSeparator = ',';
            this.sdPercent.Location = new System.Drawing.Point(177, 91);
            this.sdPercent.MaxLength = 16;
            this.sdPercent.Name = "sdPercent";
            this.sdPercent.Nullable = false;
            this.sdPercent.Positive = true;
            this.sdPercent.Size = new System.Drawing.Size(68, 20);
            this.sdPercent.TabIndex = 4;
            this.sdPercent.Text = "0,00";
            this.sdPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.sdPercent.ThousandSeparator = ' ';
            this.sdPercent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Scale;
            this.sdPercent.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // AskRecalcItemsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(403, 306);
            this.ControlBox = false;
            this.Controls.Add(this.pictureEditQuestion);
            this.Controls.Add(this.sdPercent);
            this.Controls.Add(this.groupBoxSequence);
            this.Controls.Add(this.rbLastPrice);
            this.Controls.Add(this.rbPrice);
            this.Controls.Add(this.rbPercent);
            this.Controls.Add(this.rbModel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskRecalcItemsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Пересчитать розничную цену?";
            this.groupBoxSequence.ResumeLayout(false);
            this.groupBoxSequence.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditQuestion.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
