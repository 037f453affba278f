namespace ralraRex.ARMCasherNew
{
	partial class FrmReturnCheque
	{
		private System.ComponentModel.IContainer components = null;

		protected ralraRex.ARMCommon.Controls.ARMGroupBox gpbCheque;
		private System.Windows.Forms.SplitContainer scGoods;
		protected ralraRex.ARMCommon.Controls.ARMLabel lblMaster;
		protected ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdDetail;
		protected ralraRex.ARMCommon.Controls.ARMLabel lblDetail;
		protected ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdMaster;
		private ralraRex.ARMCommon.Controls.ARMGroupBox gpbInfo;
		private ralraRex.ARMCommon.Controls.ARMLabel lblSumValue;
		private ralraRex.ARMCommon.Controls.ARMLabel lblSum;
		private ralraRex.ARMCommon.Controls.ARMLabel lblSummary;
		private ralraRex.ARMCommon.Controls.ARMLabel lblUnitCountValue;
		private ralraRex.ARMCommon.Controls.ARMLabel lblUnitCount;
		private ralraRex.ARMCasherNew.Controls.ARMStatusBar armStatusBar1;
		private System.Windows.Forms.Panel panelTop;
		private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox txtSearch;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReturnCheque));
			this.gpbCheque = new ralraRex.ARMCommon.Controls.ARMGroupBox();
			this.scGoods = new System.Windows.Forms.SplitContainer();
			this.grdMaster = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
			this.lblMaster = new ralraRex.ARMCommon.Controls.ARMLabel();
			this.grdDetail = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
			this.lblDetail = new ralraRex.ARMCommon.Controls.ARMLabel();
			this.gpbInfo = new ralraRex.ARMCommon.Controls.ARMGroupBox();
			this.lblUnitCountValue = new ralraRex.ARMCommon.Controls.ARMLabel();
			this.lblUnitCount = new ralraRex.ARMCommon.Controls.ARMLabel();
			this.lblSumValue = new ralraRex.ARMCommon.Controls.ARMLabel();
			this.lblSum = new ralraRex.ARMCommon.Controls.ARMLabel();
			this.lblSummary = new ralraRex.ARMCommon.Controls.ARMLabel();
			this.armStatusBar1 = new ralraRex.ARMCasherNew.Controls.ARMStatusBar();
			this.panelTop = new System.Windows.Forms.Panel();
			this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
			this.gpbCheque.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scGoods)).BeginInit();
			this.scGoods.Panel1.SuspendLayout();
			this.scGoods.Panel2.SuspendLayout();
			this.scGoods.SuspendLayout();
			this.gpbInfo.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// gpbCheque
			// 
			this.gpbCheque.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gpbCheque.Controls.Add(this.scGoods);
			this.gpbCheque.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gpbCheque.Location = new System.Drawing.Point(3, 37);
			this.gpbCheque.Name = "gpbCheque";
			this.gpbCheque.Size = new System.Drawing.Size(844, 454);
			this.gpbCheque.TabIndex = 7;
			this.gpbCheque.TabStop = false;
			this.gpbCheque.Text = "Оформление чека возврата";
			// 
			// scGoods
			// 
			this.scGoods.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scGoods.Location = new System.Drawing.Point(3, 18);
			this.scGoods.Name = "scGoods";
			this.scGoods.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// scGoods.Panel1
			// 
			this.scGoods.Panel1.Controls.Add(this.grdMaster);
			this.scGoods.Panel1.Controls.Add(this.lblMaster);
			// 
			// scGoods.Panel2
			// 
			this.scGoods.Panel2.Controls.Add(this.grdDetail);
			this.scGoods.Panel2.Controls.Add(this.lblDetail);
			this.scGoods.Size = new System.Drawing.Size(838, 433);
			this.scGoods.SplitterDistance = 230;
			this.scGoods.TabIndex = 2;
			this.scGoods.TabStop = false;
			// 
			// grdMaster
			// 
			this.grdMaster.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grdMaster.ApplyMarginSortByDefault = false;
			this.grdMaster.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.grdMaster.DataSource = null;
			this.grdMaster.DoNotUseCustomRowHeader = true;
			this.grdMaster.Location = new System.Drawing.Point(0, 16);
			this.grdMaster.Mnemocode = "CHEQUE_ITEM";
			this.grdMaster.Name = "grdMaster";
			this.grdMaster.ObjectList = null;
			this.grdMaster.SearchingEnabled = false;
			this.grdMaster.Size = new System.Drawing.Size(838, 215);
			this.grdMaster.SupportsSorting = true;
			this.grdMaster.TabIndex = 1;
			this.grdMaster.TabStop = false;
			// 
			// lblMaster
			// 
			this.lblMaster.AutoSize = true;
			this.lblMaster.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.lblMaster.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblMaster.Location = new System.Drawing.Point(3, 1);
			this.lblMaster.Name = "lblMaster";
			this.lblMaster.Size = new System.Drawing.Size(130, 16);
			this.lblMaster.TabIndex = 0;
			this.lblMaster.Text = "Проданный товар:";
			// 
			// grdDetail
			// 
			this.grdDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grdDetail.ApplyMarginSortByDefault = false;
			this.grdDetail.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.grdDetail.DataSource = null;
			this.grdDetail.DoNotUseCustomRowHeader = true;
			this.grdDetail.Location = new System.Drawing.Point(0, 16);
			this.grdDetail.Mnemocode = "CHEQUE_ITEM";
			this.grdDetail.Name = "grdDetail";
			this.grdDetail.ObjectList = null;
			this.grdDetail.SearchingEnabled = false;
			this.grdDetail.Size = new System.Drawing.Size(838, 182);
			this.grdDetail.SupportsSorting = true;
			this.grdDetail.TabIndex = 1;
			this.grdDetail.TabStop = false;
			// 
			// lblDetail
			// 
			this.lblDetail.AutoSize = true;
			this.lblDetail.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.lblDetail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblDetail.Location = new System.Drawing.Point(3, 1);
			this.lblDetail.Name = "lblDetail";
			this.lblDetail.Size = new System.Drawing.Size(156, 16);
			this.lblDetail.TabIndex = 0;
			this.lblDetail.Text = "Возвращаемый товар:";
			// 
			// gpbInfo
			// 
			this.gpbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.gpbInfo.Controls.Add(this.lblUnitCountValue);
			this.gpbInfo.Controls.Add(this.lblUnitCount);
			this.gpbInfo.Controls.Add(this.lblSumValue);
			this.gpbInfo.Controls.Add(this.lblSum);
			this.gpbInfo.Controls.Add(this.lblSummary);
			this.gpbInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gpbInfo.Location = new System.Drawing.Point(373, 497);
			this.gpbInfo.Name = "gpbInfo";
			this.gpbInfo.Size = new System.Drawing.Size(474, 36);
			this.gpbInfo.TabIndex = 13;
			this.gpbInfo.TabStop = false;
			this.gpbInfo.Text = "Информация";
			// 
			// lblUnitCountValue
			// 
			this.lblUnitCountValue.AutoSize = true;
			this.lblUnitCountValue.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.lblUnitCountValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblUnitCountValue.Location = new System.Drawing.Point(174, 20);
			this.lblUnitCountValue.Name = "lblUnitCountValue";
			this.lblUnitCountValue.Size = new System.Drawing.Size(14, 13);
			this.lblUnitCountValue.TabIndex = 18;
			this.lblUnitCountValue.Text = "0";
			// 
			// lblUnitCount
			// 
			this.lblUnitCount.AutoSize = true;
			this.lblUnitCount.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.lblUnitCount.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblUnitCount.Location = new System.Drawing.Point(116, 17);
			this.lblUnitCount.Name = "lblUnitCount";
			this.lblUnitCount.Size = new System.Drawing.Size(60, 16);
			this.lblUnitCount.TabIndex = 17;
			this.lblUnitCount.Text = "Единиц:";
			// 
			// lblSumValue
			// 
			this.lblSumValue.AutoSize = true;
			this.lblSumValue.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.lblSumValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblSumValue.Location = new System.Drawing.Point(371, 20);
			this.lblSumValue.Name = "lblSumValue";
			this.lblSumValue.Size = new System.Drawing.Size(14, 13);
			this.lblSumValue.TabIndex = 15;
			this.lblSumValue.Text = "0";
			// 
			// lblSum
			// 
			this.lblSum.AutoSize = true;
			this.lblSum.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.lblSum.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblSum.Location = new System.Drawing.Point(254, 17);
			this.lblSum.Name = "lblSum";
			this.lblSum.Size = new System.Drawing.Size(119, 16);
			this.lblSum.TabIndex = 14;
			this.lblSum.Text = "Сумма возврата:";
			// 
			// lblSummary
			// 
			this.lblSummary.AutoSize = true;
			this.lblSummary.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.lblSummary.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblSummary.Location = new System.Drawing.Point(8, 17);
			this.lblSummary.Name = "lblSummary";
			this.lblSummary.Size = new System.Drawing.Size(102, 16);
			this.lblSummary.TabIndex = 13;
			this.lblSummary.Text = "Итого по чеку:";
			// 
			// armStatusBar1
			// 
			this.armStatusBar1.Location = new System.Drawing.Point(0, 494);
			this.armStatusBar1.Name = "armStatusBar1";
			this.armStatusBar1.Size = new System.Drawing.Size(850, 24);
			this.armStatusBar1.TabIndex = 14;
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.txtSearch);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(850, 37);
			this.panelTop.TabIndex = 15;
			// 
			// txtSearch
			// 
			this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSearch.AutoValidating = false;
			this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.DataMatrix;
			this.txtSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.txtSearch.Location = new System.Drawing.Point(6, 9);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.SendDataRecivedOnEnter = false;
			this.txtSearch.Size = new System.Drawing.Size(186, 22);
			this.txtSearch.TabIndex = 2;
			this.txtSearch.UseBarcodeValidation = false;
			this.txtSearch.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.txtSearch_DataReceived);
			this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
			// 
			// FrmReturnCheque
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(850, 561);
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.gpbInfo);
			this.Controls.Add(this.gpbCheque);
			this.Controls.Add(this.armStatusBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "FrmReturnCheque";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Оформление чека возврата";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmReturnCheque_FormClosed);
			this.Load += new System.EventHandler(this.FrmReturnCheque_Load);
			this.Controls.SetChildIndex(this.armStatusBar1, 0);
			this.Controls.SetChildIndex(this.gpbCheque, 0);
			this.Controls.SetChildIndex(this.gpbInfo, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.gpbCheque.ResumeLayout(false);
			this.scGoods.Panel1.ResumeLayout(false);
			this.scGoods.Panel1.PerformLayout();
			this.scGoods.Panel2.ResumeLayout(false);
			this.scGoods.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.scGoods)).EndInit();
			this.scGoods.ResumeLayout(false);
			this.gpbInfo.ResumeLayout(false);
			this.gpbInfo.PerformLayout();
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
