/*
 * Edits the NAME of one GOODS_CLASSIFIER in a dialog. Init copies the name into the text box and
 * enables OK only when an object is given. OK writes the text back and closes with
 * DialogResult.OK, and FormClosing blocks that close while the name is blank. Cancel and Escape
 * close without writing anything back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.GoodsClassifier
{
    public class GoodsClassifierForm : Form
    {
        private GOODS_CLASSIFIER classifier;

        private IContainer components;
        private Button bOK;
        private Button bCancel;
        private Label label1;
        private TextBox tbName;

        public GoodsClassifierForm()
        {
            InitializeComponent();
        }

        public void Init(GOODS_CLASSIFIER classifier)
        {
            this.classifier = classifier;

            Object2Control();
            SetControlsState();
        }

        private void Object2Control()
        {
            tbName.Text = classifier == null ? string.Empty : classifier.NAME;
        }

        private void SetControlsState()
        {
            bOK.Enabled = classifier != null;
        }

        private void Control2Object()
        {
            if (classifier != null)
            {
                classifier.NAME = tbName.Text;
            }
        }

        /// <summary>
        /// Rejects a null object or a name that trims to empty, e.g. "   " trims to "" and fails.
        /// </summary>
        private bool ValidateObject()
        {
            if (classifier == null)
            {
                return false;
            }

            if (classifier.NAME == null || string.IsNullOrEmpty(classifier.NAME.Trim()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only closes with DialogResult.OK are checked; cancelling the event keeps the dialog open
        /// so the name can be corrected.
        /// </summary>
        private void GoodsClassifierForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && !ValidateObject())
            {
                e.Cancel = true;
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // The text reaches the object before FormClosing validates it, so a rejected blank
            // name has already been written.
            Control2Object();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void GoodsClassifierForm_Load(object sender, EventArgs e)
        {
            // Repeats the check so OK stays disabled if the form is shown without Init.
            SetControlsState();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void GoodsClassifierForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                // KeyPreview lets the form see Escape first, and suppressing it keeps the key from
                // also reaching the text box.
                e.SuppressKeyPress = true;
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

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
            bOK = new Button();
            bCancel = new Button();
            label1 = new Label();
            tbName = new TextBox();
            SuspendLayout();
            // bOK
            bOK.Location = new Point(325, 90);
            bOK.Name = "bOK";
            bOK.Size = new Size(75, 23);
            bOK.TabIndex = 0;
            bOK.Text = "OK";
            bOK.UseVisualStyleBackColor = true;
            bOK.Click += new EventHandler(bOK_Click);
            // bCancel
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(406, 90);
            bCancel.Name = "bCancel";
            bCancel.Size = new Size(75, 23);
            bCancel.TabIndex = 1;
            bCancel.Text = "Отмена";
            bCancel.UseVisualStyleBackColor = true;
            bCancel.Click += new EventHandler(bCancel_Click);
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Size = new Size(86, 13);
            label1.TabIndex = 2;
            label1.Text = "Наименование:";
            // tbName
            tbName.Location = new Point(104, 12);
            tbName.Multiline = true;
            tbName.Name = "tbName";
            tbName.Size = new Size(377, 72);
            tbName.TabIndex = 3;
            // GoodsClassifierForm
            AcceptButton = bOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bCancel;
            ClientSize = new Size(493, 119);
            Controls.Add(tbName);
            Controls.Add(label1);
            Controls.Add(bCancel);
            Controls.Add(bOK);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GoodsClassifierForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Группа аналогов товара";
            FormClosing += new FormClosingEventHandler(GoodsClassifierForm_FormClosing);
            Load += new EventHandler(GoodsClassifierForm_Load);
            KeyDown += new KeyEventHandler(GoodsClassifierForm_KeyDown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
