/*
 * A WinForms filter panel that exposes search options as boolean properties backed by check boxes.
 * Checking the extended-search box shows a group with two product-type boxes, and those two read
 * true only while extended search is checked. A licensing flag in AppConfigurator can clear and
 * hide the ordinary-search box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ralraRex.ARMCasherNew.Controls
{
	public class UCFilterAp : UserControl
	{
		private IContainer components;

		private ralraRex.ARMCommon.Controls.ARMGroupBox gpbExtSearch;

		private ralraRex.ARMCommon.Controls.ARMCheckBox chkRecipeExistance;

		private ralraRex.ARMCommon.Controls.ARMCheckBox chkExtSearch;

		private Panel panel1;

		private ralraRex.ARMCommon.Controls.ARMCheckBox chkPf;

		private ralraRex.ARMCommon.Controls.ARMCheckBox chkLs;
		private CheckBox chkOrdinarySearch;

		public bool IsExtSearch
		{
			get
			{
				return this.chkExtSearch.Checked;
			}
			set
			{
				this.chkExtSearch.Checked = value;
			}
		}

		public bool RecipeExistance
		{
			get { return this.chkRecipeExistance.Checked; }
			set { this.chkRecipeExistance.Checked = value; }
		}

		public bool IsLs
		{
			// The setter writes only chkLs, but the getter also requires extended search, so a
			// check left inside the hidden group does not apply.
			get { return this.chkLs.Checked && this.chkExtSearch.Checked; }
			set { this.chkLs.Checked = value; }
		}

		public bool IsPf
		{
			get { return this.chkPf.Checked && this.chkExtSearch.Checked; }
			set { this.chkPf.Checked = value; }
		}

        public bool IsOrdinarySearch
        {
            get { return this.chkOrdinarySearch.Checked; }
            set { this.chkOrdinarySearch.Checked = value; }
        }

		public UCFilterAp()
		{
			InitializeComponent();
			// The group starts hidden unless DesignMode is true, matching the extended-search box,
			// which starts unchecked.
			if (!DesignMode)
				gpbExtSearch.Visible = false;
		}

		private void chkExtSearch_CheckedChanged(object sender, EventArgs e)
		{
			// This handler is subscribed in InitializeComponent, so the group's visibility follows
			// every check change.
			gpbExtSearch.Visible = chkExtSearch.Checked;
		}

		private void panel2_Paint(object sender, PaintEventArgs e)
		{

		}

        public void HideOrdinarySearchForGardelia()
        {
            if (ralraRex.ARMCasher.BusinessLogic.AppConfigurator.LicensedToGardelia)
            {
                // The box is cleared before it is hidden, so a hidden box cannot leave ordinary
                // search switched on.
                this.IsOrdinarySearch = false;
                this.chkOrdinarySearch.Visible = false;
            }
        }

        public bool IsAllowOrdinarySearch() 
        {
            // Reads the same flag as HideOrdinarySearchForGardelia, inverted, without touching any
            // control.
            return !ralraRex.ARMCasher.BusinessLogic.AppConfigurator.LicensedToGardelia;
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkOrdinarySearch = new System.Windows.Forms.CheckBox();
            this.chkRecipeExistance = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.chkExtSearch = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.gpbExtSearch = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.chkPf = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.chkLs = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.panel1.SuspendLayout();
            this.gpbExtSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkOrdinarySearch);
            this.panel1.Controls.Add(this.chkRecipeExistance);
            this.panel1.Controls.Add(this.chkExtSearch);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(147, 69);
            this.panel1.TabIndex = 25;
            // 
            // chkOrdinarySearch
            // 
            this.chkOrdinarySearch.AutoSize = true;
            this.chkOrdinarySearch.Location = new System.Drawing.Point(3, 41);
            this.chkOrdinarySearch.Name = "chkOrdinarySearch";
            this.chkOrdinarySearch.Size = new System.Drawing.Size(144, 17);
            this.chkOrdinarySearch.TabIndex = 22;
            this.chkOrdinarySearch.Text = "Обычный поиск (Ctrl+O)";
            this.chkOrdinarySearch.UseVisualStyleBackColor = true;
            // 
            // chkRecipeExistance
            // 
            this.chkRecipeExistance.AutoSize = true;
            this.chkRecipeExistance.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkRecipeExistance.Location = new System.Drawing.Point(3, 21);
            this.chkRecipeExistance.Name = "chkRecipeExistance";
            this.chkRecipeExistance.Size = new System.Drawing.Size(129, 18);
            this.chkRecipeExistance.TabIndex = 20;
            this.chkRecipeExistance.Text = "Есть рецепт (Ctrl+R)";
            this.chkRecipeExistance.UseVisualStyleBackColor = true;
            // 
            // chkExtSearch
            // 
            this.chkExtSearch.AutoSize = true;
            this.chkExtSearch.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkExtSearch.Location = new System.Drawing.Point(3, 3);
            this.chkExtSearch.Name = "chkExtSearch";
            this.chkExtSearch.Size = new System.Drawing.Size(138, 18);
            this.chkExtSearch.TabIndex = 21;
            this.chkExtSearch.Text = "Расшир. поиск (Ctrl+E)";
            this.chkExtSearch.UseVisualStyleBackColor = true;
            this.chkExtSearch.CheckedChanged += new System.EventHandler(this.chkExtSearch_CheckedChanged);
            // 
            // gpbExtSearch
            // 
            this.gpbExtSearch.Controls.Add(this.chkPf);
            this.gpbExtSearch.Controls.Add(this.chkLs);
            this.gpbExtSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.gpbExtSearch.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gpbExtSearch.Location = new System.Drawing.Point(147, 0);
            this.gpbExtSearch.Name = "gpbExtSearch";
            this.gpbExtSearch.Size = new System.Drawing.Size(89, 69);
            this.gpbExtSearch.TabIndex = 22;
            this.gpbExtSearch.TabStop = false;
            this.gpbExtSearch.Text = "Тип товара";
            // 
            // chkPf
            // 
            this.chkPf.AutoSize = true;
            this.chkPf.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkPf.Location = new System.Drawing.Point(7, 26);
            this.chkPf.Name = "chkPf";
            this.chkPf.Size = new System.Drawing.Size(80, 18);
            this.chkPf.TabIndex = 0;
            this.chkPf.Text = "ПФ (Ctrl+P)";
            this.chkPf.UseVisualStyleBackColor = true;
            // 
            // chkLs
            // 
            this.chkLs.AutoSize = true;
            this.chkLs.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkLs.Location = new System.Drawing.Point(7, 11);
            this.chkLs.Name = "chkLs";
            this.chkLs.Size = new System.Drawing.Size(79, 18);
            this.chkLs.TabIndex = 0;
            this.chkLs.Text = "ЛС (Ctrl+L)";
            this.chkLs.UseVisualStyleBackColor = true;
            // 
            // UCFilterAp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gpbExtSearch);
            this.Name = "UCFilterAp";
            this.Size = new System.Drawing.Size(236, 69);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gpbExtSearch.ResumeLayout(false);
            this.gpbExtSearch.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
