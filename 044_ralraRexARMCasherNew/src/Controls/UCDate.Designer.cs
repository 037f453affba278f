namespace ralraRex.ARMCasherNew.Controls
{
    partial class UCDate
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtpDateFrom = new ralraRex.MetaData.Controls.DateControl();
            this.dtpDateTo = new ralraRex.MetaData.Controls.DateControl();
            this.ArmLabel_3 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.SuspendLayout();
            // 
            // dtpDateFrom
            // 
            this.dtpDateFrom.Checked = true;
            this.dtpDateFrom.DefaultDay = 15;
            this.dtpDateFrom.DefaultMonth = 4;
            this.dtpDateFrom.DefaultYear = 2010;
            this.dtpDateFrom.ErrorColor = System.Drawing.Color.Red;
            this.dtpDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpDateFrom.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDateFrom.Location = new System.Drawing.Point(0, 3);
            this.dtpDateFrom.Mask = "00/00/0000";
            this.dtpDateFrom.MaxDate = new System.DateTime(0L);
            this.dtpDateFrom.MinDate = new System.DateTime(0L);
            this.dtpDateFrom.Name = "dtpDateFrom";
            this.dtpDateFrom.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDateFrom.Size = new System.Drawing.Size(122, 20);
            this.dtpDateFrom.TabIndex = 26;
            this.dtpDateFrom.Text = "15042010";
            this.dtpDateFrom.Value = new System.DateTime(2010, 4, 15, 12, 10, 21, 937);
            this.dtpDateFrom.ValueChanged += new System.EventHandler(this.dtpDateFrom_ValueChanged);
            this.dtpDateFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtpDateFrom_KeyDown);
            // 
            // dtpDateTo
            // 
            this.dtpDateTo.Checked = true;
            this.dtpDateTo.DefaultDay = 15;
            this.dtpDateTo.DefaultMonth = 4;
            this.dtpDateTo.DefaultYear = 2010;
            this.dtpDateTo.ErrorColor = System.Drawing.Color.Red;
            this.dtpDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpDateTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDateTo.Location = new System.Drawing.Point(144, 3);
            this.dtpDateTo.Mask = "00/00/0000";
            this.dtpDateTo.MaxDate = new System.DateTime(0L);
            this.dtpDateTo.MinDate = new System.DateTime(0L);
            this.dtpDateTo.Name = "dtpDateTo";
            this.dtpDateTo.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDateTo.Size = new System.Drawing.Size(137, 20);
            this.dtpDateTo.TabIndex = 27;
            this.dtpDateTo.Text = "15042010";
            this.dtpDateTo.Value = new System.DateTime(2010, 4, 15, 12, 10, 21, 937);
            this.dtpDateTo.ValueChanged += new System.EventHandler(this.dtpDateTo_ValueChanged);
            this.dtpDateTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtpDateTo_KeyDown);
            // 
            // ArmLabel_3
            // 
            this.ArmLabel_3.AutoSize = true;
            this.ArmLabel_3.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ArmLabel_3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ArmLabel_3.Location = new System.Drawing.Point(126, 4);
            this.ArmLabel_3.Name = "ArmLabel_3";
            this.ArmLabel_3.Size = new System.Drawing.Size(12, 16);
            this.ArmLabel_3.TabIndex = 28;
            this.ArmLabel_3.Text = "-";
            // 
            // UCDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtpDateFrom);
            this.Controls.Add(this.dtpDateTo);
            this.Controls.Add(this.ArmLabel_3);
            this.Name = "UCDate";
            this.Size = new System.Drawing.Size(283, 25);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal ralraRex.MetaData.Controls.DateControl dtpDateFrom;
        internal ralraRex.MetaData.Controls.DateControl dtpDateTo;
        private ralraRex.ARMCommon.Controls.ARMLabel ArmLabel_3;

    }
}
