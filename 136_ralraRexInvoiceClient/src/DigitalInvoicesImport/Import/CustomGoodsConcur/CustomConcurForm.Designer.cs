#region Using Directives

using System.Windows.Forms;

using ralraRex.MetaData.Core.MetaGe;

#endregion

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
	partial class CustomConcurForm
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
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( CustomConcurForm ) );
			this.bOK = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbSynonims = new System.Windows.Forms.ToolStripButton();
			this.tsbExclusions = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbAutoConcurGoods = new System.Windows.Forms.ToolStripButton();
			this.tsbAutoCreateGoods = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbSaveLinks = new System.Windows.Forms.ToolStripButton();
			this.gridGoods = new TableEditorControl();
			this.gridVariants = new TableEditorControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.lInvoice = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lSupplier = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.tsbConcurManual = new System.Windows.Forms.ToolStripButton();
			this.tsbClearConcur = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbAutoConcurCurrent = new System.Windows.Forms.ToolStripButton();
			this.tsbAutoCreateCurrent = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbSaveLink = new System.Windows.Forms.ToolStripButton();
			this.tsbDelLink = new System.Windows.Forms.ToolStripButton();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.pGoods = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.chkBC = new System.Windows.Forms.CheckBox();
			this.chkDifference = new System.Windows.Forms.CheckBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.chkPercent = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.nbPercent = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.chkManual = new System.Windows.Forms.CheckBox();
			this.chkName = new System.Windows.Forms.CheckBox();
			this.chkCode = new System.Windows.Forms.CheckBox();
			this.bRefresh = new System.Windows.Forms.Button();
			this.chkEmpty = new System.Windows.Forms.CheckBox();
			this.pVars = new System.Windows.Forms.Panel();
			this.pSearch = new System.Windows.Forms.Panel();
			this.tbSearch = new ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur.KeywordsTextBox();
			this.lSearch = new System.Windows.Forms.Label();
			this.pVariantsTop = new System.Windows.Forms.Panel();
			this.pGoodsSource = new System.Windows.Forms.Panel();
			this.rbGoods = new ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur.NoTabStopRadio();
			this.rbEs = new ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur.NoTabStopRadio();
			this.panel6 = new System.Windows.Forms.Panel();
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.tsbConcurVariant = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.pGoods.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel5.SuspendLayout();
			this.pVars.SuspendLayout();
			this.pSearch.SuspendLayout();
			this.pVariantsTop.SuspendLayout();
			this.pGoodsSource.SuspendLayout();
			this.panel6.SuspendLayout();
			this.toolStrip3.SuspendLayout();
			this.SuspendLayout();
			// 
			// bOK
			// 
			this.bOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) ) );
			this.bOK.Location = new System.Drawing.Point( 725, 3 );
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size( 75, 23 );
			this.bOK.TabIndex = 0;
			this.bOK.TabStop = false;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler( this.bOK_Click );
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) ) );
			this.bCancel.Location = new System.Drawing.Point( 806, 3 );
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size( 75, 23 );
			this.bCancel.TabIndex = 1;
			this.bCancel.TabStop = false;
			this.bCancel.Text = "Отмена";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler( this.bCancel_Click );
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.tsbSynonims,
            this.tsbExclusions,
            this.toolStripSeparator1,
            this.tsbAutoConcurGoods,
            this.tsbAutoCreateGoods,
            this.toolStripSeparator2,
            this.tsbSaveLinks} );
			this.toolStrip1.Location = new System.Drawing.Point( 0, 0 );
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size( 884, 25 );
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsbSynonims
			// 
			this.tsbSynonims.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbSynonims.Image = ( (System.Drawing.Image)( resources.GetObject( "tsbSynonims.Image" ) ) );
			this.tsbSynonims.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSynonims.Name = "tsbSynonims";
			this.tsbSynonims.Size = new System.Drawing.Size( 72, 22 );
			this.tsbSynonims.Text = "Синонимы";
			this.tsbSynonims.Click += new System.EventHandler( this.tsbSynonims_Click );
			// 
			// tsbExclusions
			// 
			this.tsbExclusions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbExclusions.Image = ( (System.Drawing.Image)( resources.GetObject( "tsbExclusions.Image" ) ) );
			this.tsbExclusions.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbExclusions.Name = "tsbExclusions";
			this.tsbExclusions.Size = new System.Drawing.Size( 82, 22 );
			this.tsbExclusions.Text = "Исключения";
			this.tsbExclusions.Click += new System.EventHandler( this.tsbExclusions_Click );
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size( 6, 25 );
			// 
			// tsbAutoConcurGoods
			// 
			this.tsbAutoConcurGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbAutoConcurGoods.Image = ( (System.Drawing.Image)( resources.GetObject( "tsbAutoConcurGoods.Image" ) ) );
			this.tsbAutoConcurGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAutoConcurGoods.Name = "tsbAutoConcurGoods";
			this.tsbAutoConcurGoods.Size = new System.Drawing.Size( 125, 22 );
			this.tsbAutoConcurGoods.Text = "Автоподбор товаров";
			this.tsbAutoConcurGoods.Click += new System.EventHandler( this.tsbAutoConcurGoods_Click );
			// 
			// tsbAutoCreateGoods
			// 
			this.tsbAutoCreateGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbAutoCreateGoods.Image = ( (System.Drawing.Image)( resources.GetObject( "tsbAutoCreateGoods.Image" ) ) );
			this.tsbAutoCreateGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAutoCreateGoods.Name = "tsbAutoCreateGoods";
			this.tsbAutoCreateGoods.Size = new System.Drawing.Size( 134, 22 );
			this.tsbAutoCreateGoods.Text = "Автосоздание товаров";
			this.tsbAutoCreateGoods.Click += new System.EventHandler( this.tsbAutoCreateGoods_Click );
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size( 6, 25 );
			// 
			// tsbSaveLinks
			// 
			this.tsbSaveLinks.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbSaveLinks.Image = ( (System.Drawing.Image)( resources.GetObject( "tsbSaveLinks.Image" ) ) );
			this.tsbSaveLinks.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSaveLinks.Name = "tsbSaveLinks";
			this.tsbSaveLinks.Size = new System.Drawing.Size( 103, 22 );
			this.tsbSaveLinks.Text = "Сохранить связи";
			this.tsbSaveLinks.Click += new System.EventHandler( this.tsbSaveLinks_Click );
			// 
			// gridGoods
			// 
			this.gridGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.gridGoods.DataSource = null;
			this.gridGoods.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridGoods.DoNotUseCustomRowHeader = false;
			this.gridGoods.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.gridGoods.Location = new System.Drawing.Point( 2, 2 );
			this.gridGoods.Mnemocode = "INVOICE_IMPORT_GOODS_LINKS";
			this.gridGoods.Name = "gridGoods";
			this.gridGoods.ObjectList = null;
			this.gridGoods.SearchingEnabled = true;
			this.gridGoods.Size = new System.Drawing.Size( 852, 204 );
			this.gridGoods.TabIndex = 0;
			// 
			// gridVariants
			// 
			this.gridVariants.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.gridVariants.DataSource = null;
			this.gridVariants.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridVariants.DoNotUseCustomRowHeader = false;
			this.gridVariants.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.gridVariants.Location = new System.Drawing.Point( 2, 49 );
			this.gridVariants.Mnemocode = "INVOICE_IMPORT_GOODS_VARIANTS";
			this.gridVariants.Name = "gridVariants";
			this.gridVariants.ObjectList = null;
			this.gridVariants.SearchingEnabled = true;
			this.gridVariants.Size = new System.Drawing.Size( 856, 187 );
			this.gridVariants.TabIndex = 4;
			// 
			// panel1
			// 
			this.panel1.Controls.Add( this.bOK );
			this.panel1.Controls.Add( this.bCancel );
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point( 0, 532 );
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size( 884, 29 );
			this.panel1.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 3, 6 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 132, 13 );
			this.label1.TabIndex = 3;
			this.label1.Text = "Подобранные варианты:";
			// 
			// lInvoice
			// 
			this.lInvoice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lInvoice.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.lInvoice.Location = new System.Drawing.Point( 107, 2 );
			this.lInvoice.Name = "lInvoice";
			this.lInvoice.ReadOnly = true;
			this.lInvoice.Size = new System.Drawing.Size( 323, 26 );
			this.lInvoice.TabIndex = 1;
			this.lInvoice.TabStop = false;
			this.lInvoice.Text = "Номер и дата накладной";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.label3.Location = new System.Drawing.Point( 6, 2 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 95, 20 );
			this.label3.TabIndex = 0;
			this.label3.Text = "Накладная";
			// 
			// panel2
			// 
			this.panel2.Controls.Add( this.lSupplier );
			this.panel2.Controls.Add( this.label3 );
			this.panel2.Controls.Add( this.lInvoice );
			this.panel2.Controls.Add( this.label4 );
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point( 0, 25 );
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size( 884, 30 );
			this.panel2.TabIndex = 1;
			// 
			// lSupplier
			// 
			this.lSupplier.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lSupplier.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.lSupplier.Location = new System.Drawing.Point( 536, 2 );
			this.lSupplier.Name = "lSupplier";
			this.lSupplier.ReadOnly = true;
			this.lSupplier.Size = new System.Drawing.Size( 311, 26 );
			this.lSupplier.TabIndex = 3;
			this.lSupplier.TabStop = false;
			this.lSupplier.Text = "Наименование поставщика";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.label4.Location = new System.Drawing.Point( 435, 2 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 95, 20 );
			this.label4.TabIndex = 2;
			this.label4.Text = "Поставщик";
			// 
			// panel3
			// 
			this.panel3.Controls.Add( this.toolStrip2 );
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point( 856, 0 );
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size( 28, 235 );
			this.panel3.TabIndex = 6;
			// 
			// toolStrip2
			// 
			this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolStrip2.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.tsbConcurManual,
            this.tsbClearConcur,
            this.toolStripSeparator4,
            this.tsbAutoConcurCurrent,
            this.tsbAutoCreateCurrent,
            this.toolStripSeparator3,
            this.tsbSaveLink,
            this.tsbDelLink} );
			this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolStrip2.Location = new System.Drawing.Point( 4, 0 );
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size( 24, 235 );
			this.toolStrip2.TabIndex = 0;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// tsbConcurManual
			// 
			this.tsbConcurManual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbConcurManual.Image = global::ralraRex.Invoice.Client.Properties.Resources.p6_lbo;
			this.tsbConcurManual.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbConcurManual.Name = "tsbConcurManual";
			this.tsbConcurManual.Size = new System.Drawing.Size( 21, 20 );
			this.tsbConcurManual.Text = "Подобрать вручную";
			this.tsbConcurManual.Click += new System.EventHandler( this.tsbConcurManual_Click );
			// 
			// tsbClearConcur
			// 
			this.tsbClearConcur.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbClearConcur.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_remove;
			this.tsbClearConcur.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbClearConcur.Name = "tsbClearConcur";
			this.tsbClearConcur.Size = new System.Drawing.Size( 21, 20 );
			this.tsbClearConcur.Text = "Очистить сопоставление";
			this.tsbClearConcur.Click += new System.EventHandler( this.tsbClearConcur_Click );
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size( 21, 6 );
			// 
			// tsbAutoConcurCurrent
			// 
			this.tsbAutoConcurCurrent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAutoConcurCurrent.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_refresh;
			this.tsbAutoConcurCurrent.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAutoConcurCurrent.Name = "tsbAutoConcurCurrent";
			this.tsbAutoConcurCurrent.Size = new System.Drawing.Size( 21, 20 );
			this.tsbAutoConcurCurrent.Text = "Подобрать товар";
			this.tsbAutoConcurCurrent.Click += new System.EventHandler( this.tsbAutoConcurCurrent_Click );
			// 
			// tsbAutoCreateCurrent
			// 
			this.tsbAutoCreateCurrent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAutoCreateCurrent.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_add;
			this.tsbAutoCreateCurrent.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAutoCreateCurrent.Name = "tsbAutoCreateCurrent";
			this.tsbAutoCreateCurrent.Size = new System.Drawing.Size( 21, 20 );
			this.tsbAutoCreateCurrent.Text = "Создать товар";
			this.tsbAutoCreateCurrent.Click += new System.EventHandler( this.tsbAutoCreateCurrent_Click );
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size( 21, 6 );
			// 
			// tsbSaveLink
			// 
			this.tsbSaveLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbSaveLink.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_save;
			this.tsbSaveLink.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSaveLink.Name = "tsbSaveLink";
			this.tsbSaveLink.Size = new System.Drawing.Size( 21, 20 );
			this.tsbSaveLink.Text = "Сохранить связь";
			this.tsbSaveLink.Click += new System.EventHandler( this.tsbSaveLink_Click );
			// 
			// tsbDelLink
			// 
			this.tsbDelLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDelLink.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_delete;
			this.tsbDelLink.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelLink.Name = "tsbDelLink";
			this.tsbDelLink.Size = new System.Drawing.Size( 21, 20 );
			this.tsbDelLink.Text = "Удалить связь";
			this.tsbDelLink.Click += new System.EventHandler( this.tsbDelLink_Click );
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point( 0, 55 );
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add( this.pGoods );
			this.splitContainer1.Panel1.Controls.Add( this.panel4 );
			this.splitContainer1.Panel1.Controls.Add( this.panel3 );
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add( this.pVars );
			this.splitContainer1.Panel2.Controls.Add( this.toolStrip3 );
			this.splitContainer1.Size = new System.Drawing.Size( 884, 477 );
			this.splitContainer1.SplitterDistance = 235;
			this.splitContainer1.TabIndex = 2;
			this.splitContainer1.TabStop = false;
			// 
			// pGoods
			// 
			this.pGoods.Controls.Add( this.gridGoods );
			this.pGoods.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pGoods.Location = new System.Drawing.Point( 0, 0 );
			this.pGoods.Name = "pGoods";
			this.pGoods.Padding = new System.Windows.Forms.Padding( 2 );
			this.pGoods.Size = new System.Drawing.Size( 856, 208 );
			this.pGoods.TabIndex = 7;
			// 
			// panel4
			// 
			this.panel4.Controls.Add( this.chkBC );
			this.panel4.Controls.Add( this.chkDifference );
			this.panel4.Controls.Add( this.panel5 );
			this.panel4.Controls.Add( this.chkManual );
			this.panel4.Controls.Add( this.chkName );
			this.panel4.Controls.Add( this.chkCode );
			this.panel4.Controls.Add( this.bRefresh );
			this.panel4.Controls.Add( this.chkEmpty );
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point( 0, 208 );
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size( 856, 27 );
			this.panel4.TabIndex = 1;
			// 
			// chkBC
			// 
			this.chkBC.AutoSize = true;
			this.chkBC.BackColor = System.Drawing.Color.Yellow;
			this.chkBC.Location = new System.Drawing.Point( 126, 5 );
			this.chkBC.Name = "chkBC";
			this.chkBC.Size = new System.Drawing.Size( 59, 17 );
			this.chkBC.TabIndex = 1;
			this.chkBC.TabStop = false;
			this.chkBC.Text = "По ШК";
			this.chkBC.UseVisualStyleBackColor = false;
			this.chkBC.CheckedChanged += new System.EventHandler( this.bRefresh_Click );
			// 
			// chkDifference
			// 
			this.chkDifference.AutoSize = true;
			this.chkDifference.Location = new System.Drawing.Point( 600, 5 );
			this.chkDifference.Name = "chkDifference";
			this.chkDifference.Size = new System.Drawing.Size( 133, 17 );
			this.chkDifference.TabIndex = 6;
			this.chkDifference.TabStop = false;
			this.chkDifference.Text = "Только расхождения";
			this.chkDifference.UseVisualStyleBackColor = true;
			this.chkDifference.CheckedChanged += new System.EventHandler( this.bRefresh_Click );
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.LightGray;
			this.panel5.Controls.Add( this.chkPercent );
			this.panel5.Controls.Add( this.label2 );
			this.panel5.Controls.Add( this.nbPercent );
			this.panel5.Location = new System.Drawing.Point( 388, 4 );
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size( 132, 19 );
			this.panel5.TabIndex = 4;
			// 
			// chkPercent
			// 
			this.chkPercent.AutoSize = true;
			this.chkPercent.BackColor = System.Drawing.Color.LightGray;
			this.chkPercent.Location = new System.Drawing.Point( 3, 2 );
			this.chkPercent.Name = "chkPercent";
			this.chkPercent.Size = new System.Drawing.Size( 15, 14 );
			this.chkPercent.TabIndex = 0;
			this.chkPercent.TabStop = false;
			this.chkPercent.UseVisualStyleBackColor = false;
			this.chkPercent.CheckedChanged += new System.EventHandler( this.bRefresh_Click );
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.LightGray;
			this.label2.Location = new System.Drawing.Point( 42, 2 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 87, 13 );
			this.label2.TabIndex = 2;
			this.label2.Text = "% соответствия";
			this.label2.Click += new System.EventHandler( this.label2_Click );
			// 
			// nbPercent
			// 
			this.nbPercent.BackColor = System.Drawing.Color.LightGray;
			this.nbPercent.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.nbPercent.DecimalPlaces = 0;
			this.nbPercent.DecimalSeparator = '.';
			this.nbPercent.Location = new System.Drawing.Point( 24, 2 );
			this.nbPercent.MaxLength = 2;
			this.nbPercent.Name = "nbPercent";
			this.nbPercent.Nullable = false;
			this.nbPercent.Positive = true;
			this.nbPercent.Size = new System.Drawing.Size( 18, 13 );
			this.nbPercent.TabIndex = 1;
			this.nbPercent.TabStop = false;
			this.nbPercent.Text = "75";
			this.nbPercent.ThousandSeparator = ' ';
			this.nbPercent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Integer;
			this.nbPercent.Value = new decimal( new int[] {
            75,
            0,
            0,
            0} );
			this.nbPercent.Leave += new System.EventHandler( this.nbPercent_Leave );
			// 
			// chkManual
			// 
			this.chkManual.AutoSize = true;
			this.chkManual.BackColor = System.Drawing.Color.LightBlue;
			this.chkManual.Location = new System.Drawing.Point( 526, 5 );
			this.chkManual.Name = "chkManual";
			this.chkManual.Size = new System.Drawing.Size( 68, 17 );
			this.chkManual.TabIndex = 5;
			this.chkManual.TabStop = false;
			this.chkManual.Text = "Вручную";
			this.chkManual.UseVisualStyleBackColor = false;
			this.chkManual.CheckedChanged += new System.EventHandler( this.bRefresh_Click );
			// 
			// chkName
			// 
			this.chkName.AutoSize = true;
			this.chkName.BackColor = System.Drawing.Color.Orange;
			this.chkName.Location = new System.Drawing.Point( 263, 5 );
			this.chkName.Name = "chkName";
			this.chkName.Size = new System.Drawing.Size( 119, 17 );
			this.chkName.TabIndex = 3;
			this.chkName.TabStop = false;
			this.chkName.Text = "По наименованию";
			this.chkName.UseVisualStyleBackColor = false;
			this.chkName.CheckedChanged += new System.EventHandler( this.bRefresh_Click );
			// 
			// chkCode
			// 
			this.chkCode.AutoSize = true;
			this.chkCode.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 192 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
			this.chkCode.Location = new System.Drawing.Point( 191, 5 );
			this.chkCode.Name = "chkCode";
			this.chkCode.Size = new System.Drawing.Size( 66, 17 );
			this.chkCode.TabIndex = 2;
			this.chkCode.TabStop = false;
			this.chkCode.Text = "По коду";
			this.chkCode.UseVisualStyleBackColor = false;
			this.chkCode.CheckedChanged += new System.EventHandler( this.bRefresh_Click );
			// 
			// bRefresh
			// 
			this.bRefresh.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) ) ) );
			this.bRefresh.Location = new System.Drawing.Point( 775, 2 );
			this.bRefresh.Name = "bRefresh";
			this.bRefresh.Size = new System.Drawing.Size( 75, 21 );
			this.bRefresh.TabIndex = 5;
			this.bRefresh.TabStop = false;
			this.bRefresh.Text = "Обновить";
			this.bRefresh.UseVisualStyleBackColor = true;
			this.bRefresh.Click += new System.EventHandler( this.bRefresh_Click );
			// 
			// chkEmpty
			// 
			this.chkEmpty.AutoSize = true;
			this.chkEmpty.BackColor = System.Drawing.Color.White;
			this.chkEmpty.Location = new System.Drawing.Point( 12, 5 );
			this.chkEmpty.Name = "chkEmpty";
			this.chkEmpty.Size = new System.Drawing.Size( 108, 17 );
			this.chkEmpty.TabIndex = 0;
			this.chkEmpty.TabStop = false;
			this.chkEmpty.Text = "Неподобранные";
			this.chkEmpty.UseVisualStyleBackColor = false;
			this.chkEmpty.CheckedChanged += new System.EventHandler( this.bRefresh_Click );
			// 
			// pVars
			// 
			this.pVars.Controls.Add( this.gridVariants );
			this.pVars.Controls.Add( this.pSearch );
			this.pVars.Controls.Add( this.pVariantsTop );
			this.pVars.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pVars.Location = new System.Drawing.Point( 0, 0 );
			this.pVars.Name = "pVars";
			this.pVars.Padding = new System.Windows.Forms.Padding( 2 );
			this.pVars.Size = new System.Drawing.Size( 860, 238 );
			this.pVars.TabIndex = 6;
			// 
			// pSearch
			// 
			this.pSearch.Controls.Add( this.tbSearch );
			this.pSearch.Controls.Add( this.lSearch );
			this.pSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.pSearch.Location = new System.Drawing.Point( 2, 26 );
			this.pSearch.Name = "pSearch";
			this.pSearch.Size = new System.Drawing.Size( 856, 23 );
			this.pSearch.TabIndex = 6;
			// 
			// tbSearch
			// 
			this.tbSearch.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) ) );
			this.tbSearch.Location = new System.Drawing.Point( 51, 2 );
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.Size = new System.Drawing.Size( 801, 20 );
			this.tbSearch.TabIndex = 1;
			this.tbSearch.TabStop = false;
			// 
			// lSearch
			// 
			this.lSearch.AutoSize = true;
			this.lSearch.Location = new System.Drawing.Point( 3, 5 );
			this.lSearch.Name = "lSearch";
			this.lSearch.Size = new System.Drawing.Size( 42, 13 );
			this.lSearch.TabIndex = 0;
			this.lSearch.Text = "Поиск:";
			this.lSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pVariantsTop
			// 
			this.pVariantsTop.Controls.Add( this.pGoodsSource );
			this.pVariantsTop.Controls.Add( this.panel6 );
			this.pVariantsTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pVariantsTop.Location = new System.Drawing.Point( 2, 2 );
			this.pVariantsTop.Name = "pVariantsTop";
			this.pVariantsTop.Size = new System.Drawing.Size( 856, 24 );
			this.pVariantsTop.TabIndex = 5;
			// 
			// pGoodsSource
			// 
			this.pGoodsSource.Controls.Add( this.rbGoods );
			this.pGoodsSource.Controls.Add( this.rbEs );
			this.pGoodsSource.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pGoodsSource.Location = new System.Drawing.Point( 138, 0 );
			this.pGoodsSource.Name = "pGoodsSource";
			this.pGoodsSource.Size = new System.Drawing.Size( 718, 24 );
			this.pGoodsSource.TabIndex = 4;
			// 
			// rbGoods
			// 
			this.rbGoods.AutoSize = true;
			this.rbGoods.Checked = true;
			this.rbGoods.Location = new System.Drawing.Point( 6, 4 );
			this.rbGoods.Name = "rbGoods";
			this.rbGoods.Size = new System.Drawing.Size( 64, 17 );
			this.rbGoods.TabIndex = 0;
			this.rbGoods.Text = "Товары";
			this.rbGoods.UseVisualStyleBackColor = true;
			// 
			// rbEs
			// 
			this.rbEs.AutoSize = true;
			this.rbEs.Location = new System.Drawing.Point( 76, 4 );
			this.rbEs.Name = "rbEs";
			this.rbEs.Size = new System.Drawing.Size( 81, 17 );
			this.rbEs.TabIndex = 1;
			this.rbEs.Text = "Товары ЕС";
			this.rbEs.UseVisualStyleBackColor = true;
			// 
			// panel6
			// 
			this.panel6.Controls.Add( this.label1 );
			this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel6.Location = new System.Drawing.Point( 0, 0 );
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size( 138, 24 );
			this.panel6.TabIndex = 5;
			// 
			// toolStrip3
			// 
			this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolStrip3.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.tsbConcurVariant} );
			this.toolStrip3.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.toolStrip3.Location = new System.Drawing.Point( 860, 0 );
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Size = new System.Drawing.Size( 24, 238 );
			this.toolStrip3.TabIndex = 5;
			this.toolStrip3.Text = "tsVariants";
			// 
			// tsbConcurVariant
			// 
			this.tsbConcurVariant.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbConcurVariant.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_copy;
			this.tsbConcurVariant.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbConcurVariant.Name = "tsbConcurVariant";
			this.tsbConcurVariant.Size = new System.Drawing.Size( 21, 20 );
			this.tsbConcurVariant.Text = "Привязать";
			this.tsbConcurVariant.Click += new System.EventHandler( this.tsbConcurVariant_Click );
			// 
			// CustomConcurForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size( 884, 561 );
			this.Controls.Add( this.splitContainer1 );
			this.Controls.Add( this.panel2 );
			this.Controls.Add( this.panel1 );
			this.Controls.Add( this.toolStrip1 );
			this.Name = "CustomConcurForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Импорт электронных накладных: Подбор товара";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.CustomConcurForm_FormClosing );
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.CustomConcurForm_FormClosed );
			this.Load += new System.EventHandler( this.CustomConcurForm_Load );
			this.toolStrip1.ResumeLayout( false );
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout( false );
			this.panel2.ResumeLayout( false );
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout( false );
			this.panel3.PerformLayout();
			this.toolStrip2.ResumeLayout( false );
			this.toolStrip2.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout( false );
			this.splitContainer1.Panel2.ResumeLayout( false );
			this.splitContainer1.Panel2.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).EndInit();
			this.splitContainer1.ResumeLayout( false );
			this.pGoods.ResumeLayout( false );
			this.panel4.ResumeLayout( false );
			this.panel4.PerformLayout();
			this.panel5.ResumeLayout( false );
			this.panel5.PerformLayout();
			this.pVars.ResumeLayout( false );
			this.pSearch.ResumeLayout( false );
			this.pSearch.PerformLayout();
			this.pVariantsTop.ResumeLayout( false );
			this.pGoodsSource.ResumeLayout( false );
			this.pGoodsSource.PerformLayout();
			this.panel6.ResumeLayout( false );
			this.panel6.PerformLayout();
			this.toolStrip3.ResumeLayout( false );
			this.toolStrip3.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		private Button bOK;
		private Button bCancel;
		private ToolStrip toolStrip1;
		private TableEditorControl gridGoods;
		private Panel panel1;
		private TableEditorControl gridVariants;
		private Label label1;
		private ToolStripButton tsbClearConcur;
		private TextBox lInvoice;
		private Label label3;
		private Panel panel2;
		private Label label4;
		private TextBox lSupplier;
		private ToolStripButton tsbSynonims;
		private ToolStripButton tsbExclusions;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton tsbAutoConcurGoods;
		private ToolStripButton tsbAutoCreateGoods;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton tsbSaveLinks;
		private ToolStripButton tsbAutoConcurCurrent;
		private ToolStripButton tsbAutoCreateCurrent;
		private ToolStripButton tsbSaveLink;
		private ToolStripButton tsbDelLink;
		private SplitContainer splitContainer1;
		private ToolStripSeparator toolStripSeparator3;
		private CheckBox chkEmpty;
		private Panel panel4;
		private Button bRefresh;
		private Panel panel3;
		private ToolStrip toolStrip2;
		private ToolStripButton tsbConcurManual;
		private ToolStripSeparator toolStripSeparator4;
		private Panel panel5;
		private CheckBox chkPercent;
		private Label label2;
		private CheckBox chkManual;
		private CheckBox chkName;
		private CheckBox chkCode;
		private CommonEx.Controls.ralraRexNumericBox nbPercent;
		private ToolStrip toolStrip3;
		private ToolStripButton tsbConcurVariant;
		private Panel pGoods;
		private Panel pVars;
		private Panel pVariantsTop;
		private NoTabStopRadio rbEs;
		private NoTabStopRadio rbGoods;
		private Panel pSearch;
		private Panel pGoodsSource;
		private KeywordsTextBox tbSearch;
		private Label lSearch;
		private Panel panel6;
		private CheckBox chkDifference;
		private CheckBox chkBC;
	}
}
