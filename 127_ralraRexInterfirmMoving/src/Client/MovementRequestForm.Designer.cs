namespace ralraRex.InterfirmMoving.Client
{
    partial class MovementRequestForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtRequestNum = new ralraRex.CommonEx.Controls.TextBoxEx();
            this.txtBaseDocNum = new ralraRex.CommonEx.Controls.TextBoxEx();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtDocType = new System.Windows.Forms.TextBox();
            this.txtDocNum = new System.Windows.Forms.TextBox();
            this.dtpBestBefore = new ralraRex.MetaData.Controls.DateControl();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.mpsContractorFrom = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label5 = new System.Windows.Forms.Label();
            this.mpsContractorTo = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dtpDocDate = new ralraRex.MetaData.Controls.DateControl();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tecLotItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.lotSearchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.pBottom.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(684, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(759, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(609, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 472);
            this.pBottom.Size = new System.Drawing.Size(837, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(441, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(525, 3);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(837, 115);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtRequestNum);
            this.tabPage1.Controls.Add(this.txtBaseDocNum);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.txtDocType);
            this.tabPage1.Controls.Add(this.txtDocNum);
            this.tabPage1.Controls.Add(this.dtpBestBefore);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.mpsContractorFrom);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.mpsContractorTo);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.dtpDocDate);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(829, 89);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Документ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtRequestNum
            // 
            this.txtRequestNum.Location = new System.Drawing.Point(437, 32);
            this.txtRequestNum.MaxLength = 40;
            this.txtRequestNum.Name = "txtRequestNum";
            this.txtRequestNum.Size = new System.Drawing.Size(173, 20);
            this.txtRequestNum.TabIndex = 28;
            this.txtRequestNum.TabStop = false;
            // 
            // txtBaseDocNum
            // 
            this.txtBaseDocNum.Location = new System.Drawing.Point(128, 59);
            this.txtBaseDocNum.MaxLength = 40;
            this.txtBaseDocNum.Name = "txtBaseDocNum";
            this.txtBaseDocNum.Size = new System.Drawing.Size(195, 20);
            this.txtBaseDocNum.TabIndex = 27;
            this.txtBaseDocNum.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 62);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(118, 13);
            this.label9.TabIndex = 26;
            this.label9.Text = "Документ-основание:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(331, 35);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "Номер заявки:";
            // 
            // txtDocType
            // 
            this.txtDocType.Location = new System.Drawing.Point(728, 5);
            this.txtDocType.Margin = new System.Windows.Forms.Padding(2);
            this.txtDocType.MaxLength = 10;
            this.txtDocType.Name = "txtDocType";
            this.txtDocType.ReadOnly = true;
            this.txtDocType.Size = new System.Drawing.Size(94, 20);
            this.txtDocType.TabIndex = 24;
            // 
            // txtDocNum
            // 
            this.txtDocNum.Location = new System.Drawing.Point(437, 5);
            this.txtDocNum.Margin = new System.Windows.Forms.Padding(2);
            this.txtDocNum.MaxLength = 10;
            this.txtDocNum.Name = "txtDocNum";
            this.txtDocNum.ReadOnly = true;
            this.txtDocNum.Size = new System.Drawing.Size(173, 20);
            this.txtDocNum.TabIndex = 23;
            // 
            // dtpBestBefore
            // 
            this.dtpBestBefore.BackColor = System.Drawing.SystemColors.Window;
            this.dtpBestBefore.Checked = false;
            this.dtpBestBefore.DefaultDay = 10;
            this.dtpBestBefore.DefaultMonth = 1;
            this.dtpBestBefore.DefaultYear = 2008;
            this.dtpBestBefore.ErrorColor = System.Drawing.Color.Red;
            this.dtpBestBefore.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpBestBefore.Location = new System.Drawing.Point(728, 58);
            this.dtpBestBefore.Mask = "00/00/0000";
            this.dtpBestBefore.MaxDate = new System.DateTime(0L);
            this.dtpBestBefore.MinDate = new System.DateTime(0L);
            this.dtpBestBefore.Name = "dtpBestBefore";
            this.dtpBestBefore.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpBestBefore.Size = new System.Drawing.Size(93, 20);
            this.dtpBestBefore.TabIndex = 22;
            this.dtpBestBefore.Value = new System.DateTime(0L);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(615, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(107, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Ограничение на СГ:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(113, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "Аптека отправитель:";
            // 
            // mpsContractorFrom
            // 
            this.mpsContractorFrom.AcceptsReturn = true;
            this.mpsContractorFrom.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsContractorFrom.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.mpsContractorFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsContractorFrom.Location = new System.Drawing.Point(128, 32);
            this.mpsContractorFrom.Margin = new System.Windows.Forms.Padding(4);
            this.mpsContractorFrom.Name = "mpsContractorFrom";
            this.mpsContractorFrom.PluginMnemocode = "CONTRACTOR";
            this.mpsContractorFrom.SelectNextControlAfterSelectEntity = false;
            this.mpsContractorFrom.Size = new System.Drawing.Size(195, 20);
            this.mpsContractorFrom.TabIndex = 19;
            this.mpsContractorFrom.UseEnterToOpenPlugin = true;
            this.mpsContractorFrom.UseSpaceToOpenPlugin = true;
            this.mpsContractorFrom.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.mpsContractorFrom_BeforePluginShow);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "Аптека получатель:";
            // 
            // mpsContractorTo
            // 
            this.mpsContractorTo.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsContractorTo.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.mpsContractorTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsContractorTo.Location = new System.Drawing.Point(128, 6);
            this.mpsContractorTo.Margin = new System.Windows.Forms.Padding(4);
            this.mpsContractorTo.Name = "mpsContractorTo";
            this.mpsContractorTo.PluginMnemocode = "CONTRACTOR";
            this.mpsContractorTo.SelectNextControlAfterSelectEntity = false;
            this.mpsContractorTo.Size = new System.Drawing.Size(195, 20);
            this.mpsContractorTo.TabIndex = 17;
            this.mpsContractorTo.UseEnterToOpenPlugin = true;
            this.mpsContractorTo.UseSpaceToOpenPlugin = true;
            this.mpsContractorTo.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.mpsContractorTo_BeforePluginShow);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(615, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Тип заявки:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(331, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Номер документа:";
            // 
            // dtpDocDate
            // 
            this.dtpDocDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpDocDate.Checked = false;
            this.dtpDocDate.DefaultDay = 10;
            this.dtpDocDate.DefaultMonth = 1;
            this.dtpDocDate.DefaultYear = 2008;
            this.dtpDocDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDocDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDocDate.Location = new System.Drawing.Point(728, 32);
            this.dtpDocDate.Mask = "00/00/0000";
            this.dtpDocDate.MaxDate = new System.DateTime(0L);
            this.dtpDocDate.MinDate = new System.DateTime(0L);
            this.dtpDocDate.Name = "dtpDocDate";
            this.dtpDocDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDocDate.Size = new System.Drawing.Size(93, 20);
            this.dtpDocDate.TabIndex = 9;
            this.dtpDocDate.Value = new System.DateTime(0L);
            this.dtpDocDate.ValueChanged += new System.EventHandler(this.dtpDocDate_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(615, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Дата документа:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.txtComment);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(829, 89);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Дополнительно";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // txtComment
            // 
            this.txtComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComment.Location = new System.Drawing.Point(3, 16);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(823, 70);
            this.txtComment.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Комментарий:";
            // 
            // searchPanel
            // 
            this.searchPanel.AutoSize = true;
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.MinimumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.Goods;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new System.Drawing.Size(831, 26);
            this.searchPanel.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Location = new System.Drawing.Point(0, 117);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(837, 349);
            this.panel1.TabIndex = 8;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(837, 349);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tecItems);
            this.panel2.Controls.Add(this.searchPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(831, 168);
            this.panel2.TabIndex = 0;
            // 
            // tecItems
            // 
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.Location = new System.Drawing.Point(0, 26);
            this.tecItems.Mnemocode = "MOVEMENT_REQUEST_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(831, 142);
            this.tecItems.TabIndex = 8;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tecLotItems);
            this.panel3.Controls.Add(this.lotSearchPanel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 177);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(831, 169);
            this.panel3.TabIndex = 1;
            // 
            // tecLotItems
            // 
            this.tecLotItems.DataSource = null;
            this.tecLotItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecLotItems.Location = new System.Drawing.Point(0, 26);
            this.tecLotItems.Mnemocode = "MOVEMENT_REQUEST_ITEM_LOT";
            this.tecLotItems.Name = "tecLotItems";
            this.tecLotItems.ObjectList = null;
            this.tecLotItems.SearchingEnabled = true;
            this.tecLotItems.Size = new System.Drawing.Size(831, 143);
            this.tecLotItems.TabIndex = 9;
            // 
            // lotSearchPanel
            // 
            this.lotSearchPanel.AutoSize = true;
            this.lotSearchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.lotSearchPanel.Location = new System.Drawing.Point(0, 0);
            this.lotSearchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.lotSearchPanel.MinimumSize = new System.Drawing.Size(0, 26);
            this.lotSearchPanel.Name = "lotSearchPanel";
            this.lotSearchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.Lots;
            this.lotSearchPanel.ShowNotFound = true;
            this.lotSearchPanel.Size = new System.Drawing.Size(831, 26);
            this.lotSearchPanel.TabIndex = 8;
            // 
            // MovementRequestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(837, 501);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "MovementRequestForm";
            this.Text = "MovementRequestForm";
            this.Load += new System.EventHandler(this.MovementRequestForm_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label4;
        private ralraRex.MetaData.Controls.DateControl dtpDocDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label label3;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel searchPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private System.Windows.Forms.Label label1;
        private ralraRex.MetaData.Controls.DateControl dtpBestBefore;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl mpsContractorFrom;
        private System.Windows.Forms.Label label5;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl mpsContractorTo;
        private System.Windows.Forms.TextBox txtDocType;
        private System.Windows.Forms.TextBox txtDocNum;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecLotItems;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel lotSearchPanel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private ralraRex.CommonEx.Controls.TextBoxEx txtRequestNum;
        private ralraRex.CommonEx.Controls.TextBoxEx txtBaseDocNum;
    }
}
