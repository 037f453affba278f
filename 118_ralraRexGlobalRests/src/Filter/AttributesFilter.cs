/*
 * Builds a WHERE fragment from three check boxes, one per attribute column. Each toggle calls the
 * base DoFilterChanged, and Reset clears all three boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.GlobalRests.Filter
{
    public class AttributesFilter : ralraRex.CommonEx.ComboFilter.Filter
    {
        private CheckBox checkBoxImportantOnly;
        private CheckBox checkBoxRequiredOnly;
        private Panel panel1;
        private CheckBox checkBoxInDrugOnly;

        public override string WhereSection
        {
            get
            {
                // With no box checked the property returns null rather than a condition that
                // matches every row.
                if (checkBoxImportantOnly.Checked == false && checkBoxRequiredOnly.Checked == false && checkBoxInDrugOnly.Checked == false)
                    return null;
                // An unchecked box adds "(1=1)" so the AND chain stays well-formed. For example,
                // only the second box checked gives "(1=1) AND (REQUIRIED = 1) AND (1=1)".
                return
                    (checkBoxImportantOnly.Checked ? "(IMPORTANT = 1)" : "(1=1)") + " AND " + 
                    (checkBoxRequiredOnly.Checked  ? "(REQUIRIED = 1)" : "(1=1)") +  " AND " +
                    (checkBoxInDrugOnly.Checked    ? "(IN_DRUG = 1)"   : "(1=1)");
            }
        }

        public override void Reset()
        {
            checkBoxImportantOnly.Checked = checkBoxRequiredOnly.Checked = checkBoxInDrugOnly.Checked = false;
        }

        public AttributesFilter()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            checkBoxImportantOnly = new CheckBox();
            checkBoxRequiredOnly = new CheckBox();
            checkBoxInDrugOnly = new CheckBox();
            panel1 = new Panel();
            this.SuspendLayout();
            // 
            // checkBoxImportantOnly
            // 
            this.checkBoxImportantOnly.AutoSize = true;
            this.checkBoxImportantOnly.Location = new Point(12, 16);
            this.checkBoxImportantOnly.Name = "checkBoxImportantOnly";
            this.checkBoxImportantOnly.Size = new Size(107, 17);
            this.checkBoxImportantOnly.TabIndex = 0;
            this.checkBoxImportantOnly.Text = "Только ЖНВЛП";
            this.checkBoxImportantOnly.UseVisualStyleBackColor = true;
            this.checkBoxImportantOnly.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBoxRequiredOnly
            // 
            this.checkBoxRequiredOnly.AutoSize = true;
            this.checkBoxRequiredOnly.Location = new Point(12, 39);
            this.checkBoxRequiredOnly.Name = "checkBoxRequiredOnly";
            this.checkBoxRequiredOnly.Size = new Size(81, 17);
            this.checkBoxRequiredOnly.TabIndex = 0;
            this.checkBoxRequiredOnly.Text = "Только ОА";
            this.checkBoxRequiredOnly.UseVisualStyleBackColor = true;
            this.checkBoxRequiredOnly.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBoxInDrugOnly
            // 
            this.checkBoxInDrugOnly.AutoSize = true;
            this.checkBoxInDrugOnly.Location = new Point(12, 62);
            this.checkBoxInDrugOnly.Name = "checkBoxInDrugOnly";
            this.checkBoxInDrugOnly.Size = new Size(96, 17);
            this.checkBoxInDrugOnly.TabIndex = 0;
            this.checkBoxInDrugOnly.Text = "Только ПКУ";
            this.checkBoxInDrugOnly.UseVisualStyleBackColor = true;
            this.checkBoxInDrugOnly.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(152, 100);
            this.panel1.TabIndex = 13;
            // 
            // AttributesFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.checkBoxInDrugOnly);
            this.Controls.Add(this.checkBoxRequiredOnly);
            this.Controls.Add(this.checkBoxImportantOnly);
            this.Controls.Add(this.panel1);
            this.Name = "AttributesFilter";
            this.Size = new System.Drawing.Size(152, 100);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            DoFilterChanged();
        }
    }
}
