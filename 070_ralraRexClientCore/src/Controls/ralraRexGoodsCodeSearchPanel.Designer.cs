using ralraRex.Controls.NewControls;

namespace ralraRex.Client.Core.Controls
{
    partial class ralraRexGoodsCodeSearchPanel
    {
        /// <summary> 
        /// Требуется переменная конструктора.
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
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.beSearch = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.beSearch, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(451, 25);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // beSearch
            // 
            this.beSearch.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.beSearch.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.beSearch.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.beSearch.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.beSearch.Button.Location = new System.Drawing.Point(377, 0);
            this.beSearch.Button.Name = "internalBtn";
            this.beSearch.Button.Size = new System.Drawing.Size(16, 16);
            this.beSearch.Button.TabIndex = 0;
            this.beSearch.Button.TabStop = false;
            this.beSearch.Button.Text = "...";
            this.beSearch.Button.UseCompatibleTextRendering = true;
            this.beSearch.ButtonShortcut = System.Windows.Forms.Keys.None;
            this.beSearch.DataMember = null;
            this.beSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.beSearch.EnterMoveNextControl = false;
            this.beSearch.LastSearchString = "";
            this.beSearch.Location = new System.Drawing.Point(51, 3);
            this.beSearch.Name = "beSearch";
            this.beSearch.NumericOnly = false;
            this.beSearch.SetFromTemplate = false;
            this.beSearch.Size = new System.Drawing.Size(397, 20);
            this.beSearch.TabIndex = 2;
            this.beSearch.Value = "";
            this.beSearch.ButtonClick += new System.EventHandler(this.beSearch_ButtonClick);
            this.beSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.beSearch_KeyDown);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Поиск:";
            // 
            // ralraRexGoodsCodeSearchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(200, 25);
            this.Name = "ralraRexGoodsCodeSearchPanel";
            this.Size = new System.Drawing.Size(451, 25);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private ralraRexButtonEdit beSearch;
    }
}
