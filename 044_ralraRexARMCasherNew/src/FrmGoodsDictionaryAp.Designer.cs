using ralraRex.CommonEx.Controls;

namespace ralraRex.ARMCasherNew
{
    partial class FrmGoodsDictionaryAp
    {
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGoodsDictionaryAp));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("nName");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Наименование (Ctrl+F1)", new System.Windows.Forms.TreeNode[] { treeNode1 });
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("nIndication");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Показания (Ctrl+F2)", new System.Windows.Forms.TreeNode[] { treeNode3 });
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("nContraIndication");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Противопоказания (Ctrl+F3)", new System.Windows.Forms.TreeNode[] { treeNode5 });
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("nSideEffec");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Побочные эффекты (Ctrl+F4)", new System.Windows.Forms.TreeNode[] { treeNode7 });
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("nDose");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Способ применения и дозы (Ctrl+F5)", new System.Windows.Forms.TreeNode[] { treeNode9 });
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("nName");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Наименование (Shift+F1)", new System.Windows.Forms.TreeNode[] { treeNode11 });
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("nIndication");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Показания (Shift+F2)", new System.Windows.Forms.TreeNode[] { treeNode13 });
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("nContraIndication");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Противопоказания (Shift+F3)", new System.Windows.Forms.TreeNode[] { treeNode15 });
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("nSideEffect");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Побочные эффекты (Shift+F4)", new System.Windows.Forms.TreeNode[] { treeNode17 });
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("nDose");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Способ применения и дозы (Shift+F5)", new System.Windows.Forms.TreeNode[] { treeNode19 });
            this.gpbSearch = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.armStatusBar1 = new ralraRex.ARMCasherNew.Controls.ARMStatusBar();
            this.buttonRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
            this.ttDescription = new System.Windows.Forms.ToolTip(this.components);
            this.label11 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.armGroupBox2 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.armLabel5 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.scLot = new System.Windows.Forms.SplitContainer();
            this.lblDetail = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.trvMain = new System.Windows.Forms.TreeView();
            this.label4 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.scAnalog = new System.Windows.Forms.SplitContainer();
            this.tcSynAnalog = new System.Windows.Forms.TabControl();
            this.tpAnalog = new System.Windows.Forms.TabPage();
            this.tpSyn = new System.Windows.Forms.TabPage();
            this.trvDetail = new System.Windows.Forms.TreeView();
            this.label5 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.chkShowDescription = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.txtContraIndication = new ralraRex.ARMCommon.Controls.ARMTextBox();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtIndication = new ralraRex.ARMCommon.Controls.ARMTextBox();
            this.armGroupBox1 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.grdMain = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.grdAnalog = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.grdSynS = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.gpbSearch.SuspendLayout();
            this.armGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scLot)).BeginInit();
            this.scLot.Panel1.SuspendLayout();
            this.scLot.Panel2.SuspendLayout();
            this.scLot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scAnalog)).BeginInit();
            this.scAnalog.Panel1.SuspendLayout();
            this.scAnalog.Panel2.SuspendLayout();
            this.scAnalog.SuspendLayout();
            this.tcSynAnalog.SuspendLayout();
            this.tpAnalog.SuspendLayout();
            this.tpSyn.SuspendLayout();
            this.armGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbSearch
            // 
            this.gpbSearch.Controls.Add(this.txtSearch);
            this.gpbSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gpbSearch.Location = new System.Drawing.Point(3, 2);
            this.gpbSearch.Name = "gpbSearch";
            this.gpbSearch.Size = new System.Drawing.Size(270, 55);
            this.gpbSearch.TabIndex = 0;
            this.gpbSearch.TabStop = false;
            this.gpbSearch.Text = "Поиск";
            // 
            // txtSearch
            // 
            this.txtSearch.AutoValidating = false;
            this.txtSearch.BarcodeType = BarcodeType.Text;
            this.txtSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSearch.Location = new System.Drawing.Point(8, 21);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = false;
            this.txtSearch.Size = new System.Drawing.Size(256, 20);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.UseBarcodeValidation = false;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // armStatusBar1
            // 
            this.armStatusBar1.Location = new System.Drawing.Point(0, 647);
            this.armStatusBar1.Name = "armStatusBar1";
            this.armStatusBar1.Size = new System.Drawing.Size(1089, 24);
            this.armStatusBar1.TabIndex = 7;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRefresh.Image = global::ralraRex.ARMCasherNew.Properties.Resources.mn16_refresh;
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(279, 20);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(116, 24);
            this.buttonRefresh.TabIndex = 2;
            this.buttonRefresh.Text = "Обновить F5";
            this.buttonRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label11.Location = new System.Drawing.Point(9, 20);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 16);
            this.label11.TabIndex = 22;
            this.label11.Text = "Показания:";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "folder.ico");
            this.imageList.Images.SetKeyName(1, "folder_open.ico");
            // 
            // armGroupBox2
            // 
            this.armGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.armGroupBox2.Controls.Add(this.armLabel5);
            this.armGroupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armGroupBox2.Location = new System.Drawing.Point(9, 654);
            this.armGroupBox2.Name = "armGroupBox2";
            this.armGroupBox2.Size = new System.Drawing.Size(93, 33);
            this.armGroupBox2.TabIndex = 24;
            this.armGroupBox2.TabStop = false;
            this.armGroupBox2.Text = "F4";
            // 
            // armLabel5
            // 
            this.armLabel5.AutoSize = true;
            this.armLabel5.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel5.Location = new System.Drawing.Point(2, 12);
            this.armLabel5.Name = "armLabel5";
            this.armLabel5.Size = new System.Drawing.Size(86, 16);
            this.armLabel5.TabIndex = 0;
            this.armLabel5.Text = "Неуд. спрос";
            // 
            // scMain
            // 
            this.scMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scMain.Location = new System.Drawing.Point(4, 75);
            this.scMain.Name = "scMain";
            this.scMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.scLot);
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.scAnalog);
            this.scMain.Size = new System.Drawing.Size(1080, 577);
            this.scMain.SplitterDistance = 288;
            this.scMain.TabIndex = 27;
            // 
            // scLot
            // 
            this.scLot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scLot.Location = new System.Drawing.Point(0, 0);
            this.scLot.Name = "scLot";
            // 
            // scLot.Panel1
            // 
            this.scLot.Panel1.Controls.Add(this.grdMain);
            this.scLot.Panel1.Controls.Add(this.lblDetail);
            // 
            // scLot.Panel2
            // 
            this.scLot.Panel2.Controls.Add(this.trvMain);
            this.scLot.Panel2.Controls.Add(this.label4);
            this.scLot.Size = new System.Drawing.Size(1080, 288);
            this.scLot.SplitterDistance = 797;
            this.scLot.TabIndex = 0;
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.lblDetail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblDetail.Location = new System.Drawing.Point(6, 7);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(86, 16);
            this.lblDetail.TabIndex = 2;
            this.lblDetail.Text = "Партии (F6):";
            // 
            // trvMain
            // 
            this.trvMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trvMain.Location = new System.Drawing.Point(6, 26);
            this.trvMain.Name = "trvMain";
            treeNode1.Name = "nNameValue";
            treeNode1.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            treeNode1.Text = "nName";
            treeNode2.Name = "nName";
            treeNode2.Text = "Наименование (Ctrl+F1)";
            treeNode3.Name = "nIndicationValue";
            treeNode3.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
            treeNode3.Text = "nIndication";
            treeNode4.Name = "nIndication";
            treeNode4.Text = "Показания (Ctrl+F2)";
            treeNode5.Name = "nContraIndicationValue";
            treeNode5.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
            treeNode5.Text = "nContraIndication";
            treeNode6.Name = "nContraIndication";
            treeNode6.Text = "Противопоказания (Ctrl+F3)";
            treeNode7.Name = "nSideEffectValue";
            treeNode7.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
            treeNode7.Text = "nSideEffec";
            treeNode8.Name = "nSideEffect";
            treeNode8.Text = "Побочные эффекты (Ctrl+F4)";
            treeNode9.Name = "nDoseValue";
            treeNode9.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
            treeNode9.Text = "nDose";
            treeNode10.Name = "nDose";
            treeNode10.Text = "Способ применения и дозы (Ctrl+F5)";
            this.trvMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode4,
            treeNode6,
            treeNode8,
            treeNode10});
            this.trvMain.Size = new System.Drawing.Size(266, 259);
            this.trvMain.TabIndex = 0;
            this.trvMain.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(3, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "Описание:";
            // 
            // scAnalog
            // 
            this.scAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scAnalog.Location = new System.Drawing.Point(0, 0);
            this.scAnalog.Name = "scAnalog";
            // 
            // scAnalog.Panel1
            // 
            this.scAnalog.Panel1.Controls.Add(this.tcSynAnalog);
            // 
            // scAnalog.Panel2
            // 
            this.scAnalog.Panel2.Controls.Add(this.trvDetail);
            this.scAnalog.Panel2.Controls.Add(this.label5);
            this.scAnalog.Size = new System.Drawing.Size(1080, 285);
            this.scAnalog.SplitterDistance = 797;
            this.scAnalog.TabIndex = 0;
            // 
            // tcSynAnalog
            // 
            this.tcSynAnalog.Controls.Add(this.tpAnalog);
            this.tcSynAnalog.Controls.Add(this.tpSyn);
            this.tcSynAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcSynAnalog.Location = new System.Drawing.Point(0, 0);
            this.tcSynAnalog.Name = "tcSynAnalog";
            this.tcSynAnalog.SelectedIndex = 0;
            this.tcSynAnalog.Size = new System.Drawing.Size(797, 285);
            this.tcSynAnalog.TabIndex = 3;
            this.tcSynAnalog.TabStop = false;
            this.tcSynAnalog.SelectedIndexChanged += new System.EventHandler(this.tcSynAnalog_SelectedIndexChanged);
            // 
            // tpAnalog
            // 
            this.tpAnalog.Controls.Add(this.grdAnalog);
            this.tpAnalog.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tpAnalog.Location = new System.Drawing.Point(4, 22);
            this.tpAnalog.Name = "tpAnalog";
            this.tpAnalog.Padding = new System.Windows.Forms.Padding(3);
            this.tpAnalog.Size = new System.Drawing.Size(789, 259);
            this.tpAnalog.TabIndex = 0;
            this.tpAnalog.Text = "Аналоги (F7)";
            this.tpAnalog.UseVisualStyleBackColor = true;
            // 
            // tpSyn
            // 
            this.tpSyn.Controls.Add(this.grdSynS);
            this.tpSyn.Location = new System.Drawing.Point(4, 22);
            this.tpSyn.Name = "tpSyn";
            this.tpSyn.Padding = new System.Windows.Forms.Padding(3);
            this.tpSyn.Size = new System.Drawing.Size(789, 259);
            this.tpSyn.TabIndex = 1;
            this.tpSyn.Text = "Синонимы (F8)";
            this.tpSyn.UseVisualStyleBackColor = true;
            // 
            // trvDetail
            // 
            this.trvDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trvDetail.Location = new System.Drawing.Point(6, 23);
            this.trvDetail.Name = "trvDetail";
            treeNode11.Name = "nNameValue";
            treeNode11.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            treeNode11.Text = "nName";
            treeNode12.Name = "nName";
            treeNode12.Text = "Наименование (Shift+F1)";
            treeNode13.Name = "nIndicationValue";
            treeNode13.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
            treeNode13.Text = "nIndication";
            treeNode14.Name = "nIndication";
            treeNode14.Text = "Показания (Shift+F2)";
            treeNode15.Name = "nContraIndicationValue";
            treeNode15.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
            treeNode15.Text = "nContraIndication";
            treeNode16.Name = "nContraIndication";
            treeNode16.Text = "Противопоказания (Shift+F3)";
            treeNode17.Name = "nSideEffectValue";
            treeNode17.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
            treeNode17.Text = "nSideEffect";
            treeNode18.Name = "nSideEffect";
            treeNode18.Text = "Побочные эффекты (Shift+F4)";
            treeNode19.Name = "nDoseValue";
            treeNode19.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic);
            treeNode19.Text = "nDose";
            treeNode20.Name = "nDose";
            treeNode20.Text = "Способ применения и дозы (Shift+F5)";
            this.trvDetail.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode12,
            treeNode14,
            treeNode16,
            treeNode18,
            treeNode20});
            this.trvDetail.Size = new System.Drawing.Size(266, 259);
            this.trvDetail.TabIndex = 0;
            this.trvDetail.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(3, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "Описание:";
            // 
            // chkShowDescription
            // 
            this.chkShowDescription.AutoSize = true;
            this.chkShowDescription.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkShowDescription.Location = new System.Drawing.Point(401, 23);
            this.chkShowDescription.Name = "chkShowDescription";
            this.chkShowDescription.Size = new System.Drawing.Size(201, 20);
            this.chkShowDescription.TabIndex = 3;
            this.chkShowDescription.Text = "Отображать описание (F3)";
            this.chkShowDescription.UseVisualStyleBackColor = true;
            this.chkShowDescription.CheckedChanged += new System.EventHandler(this.chkShowDescription_CheckedChanged);
            // 
            // txtContraIndication
            // 
            this.txtContraIndication.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtContraIndication.Location = new System.Drawing.Point(153, 38);
            this.txtContraIndication.Name = "txtContraIndication";
            this.txtContraIndication.Size = new System.Drawing.Size(252, 22);
            this.txtContraIndication.TabIndex = 1;
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(9, 41);
            this.armLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(137, 16);
            this.armLabel1.TabIndex = 22;
            this.armLabel1.Text = "Противопоказания:";
            // 
            // txtIndication
            // 
            this.txtIndication.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtIndication.Location = new System.Drawing.Point(153, 14);
            this.txtIndication.Name = "txtIndication";
            this.txtIndication.Size = new System.Drawing.Size(252, 22);
            this.txtIndication.TabIndex = 0;
            // 
            // armGroupBox1
            // 
            this.armGroupBox1.Controls.Add(this.label11);
            this.armGroupBox1.Controls.Add(this.txtIndication);
            this.armGroupBox1.Controls.Add(this.armLabel1);
            this.armGroupBox1.Controls.Add(this.txtContraIndication);
            this.armGroupBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armGroupBox1.Location = new System.Drawing.Point(599, 2);
            this.armGroupBox1.Name = "armGroupBox1";
            this.armGroupBox1.Size = new System.Drawing.Size(413, 67);
            this.armGroupBox1.TabIndex = 1;
            this.armGroupBox1.TabStop = false;
            this.armGroupBox1.Text = "Расширенный поиск";
            // 
            // grdMain
            // 
            this.grdMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMain.ApplyMarginSortByDefault = false;
            this.grdMain.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdMain.DataSource = null;
            this.grdMain.DoNotUseCustomRowHeader = true;
            this.grdMain.Location = new System.Drawing.Point(2, 23);
            this.grdMain.Mnemocode = "IMPORT_EXPANDED_GOODS";
            this.grdMain.Name = "grdMain";
            this.grdMain.ObjectList = null;
            this.grdMain.SearchingEnabled = false;
            this.grdMain.Size = new System.Drawing.Size(793, 263);
            this.grdMain.SupportsSorting = true;
            this.grdMain.TabIndex = 1;
            this.grdMain.TabStop = false;
            // 
            // grdAnalog
            // 
            this.grdAnalog.ApplyMarginSortByDefault = false;
            this.grdAnalog.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdAnalog.DataSource = null;
            this.grdAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAnalog.DoNotUseCustomRowHeader = true;
            this.grdAnalog.Location = new System.Drawing.Point(3, 3);
            this.grdAnalog.Mnemocode = "AP_STOCK_DETAIL";
            this.grdAnalog.Name = "grdAnalog";
            this.grdAnalog.ObjectList = null;
            this.grdAnalog.SearchingEnabled = false;
            this.grdAnalog.Size = new System.Drawing.Size(783, 253);
            this.grdAnalog.SupportsSorting = true;
            this.grdAnalog.TabIndex = 0;
            this.grdAnalog.TabStop = false;
            // 
            // grdSynS
            // 
            this.grdSynS.ApplyMarginSortByDefault = false;
            this.grdSynS.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdSynS.DataSource = null;
            this.grdSynS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSynS.DoNotUseCustomRowHeader = true;
            this.grdSynS.Location = new System.Drawing.Point(3, 3);
            this.grdSynS.Mnemocode = "AP_STOCK_DETAIL";
            this.grdSynS.Name = "grdSynS";
            this.grdSynS.ObjectList = null;
            this.grdSynS.SearchingEnabled = false;
            this.grdSynS.Size = new System.Drawing.Size(783, 253);
            this.grdSynS.SupportsSorting = true;
            this.grdSynS.TabIndex = 1;
            this.grdSynS.TabStop = false;
            // 
            // FrmGoodsDictionaryAp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1089, 714);
            this.Controls.Add(this.armGroupBox1);
            this.Controls.Add(this.chkShowDescription);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.armGroupBox2);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.armStatusBar1);
            this.Controls.Add(this.gpbSearch);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "FrmGoodsDictionaryAp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Справочник расширенного ассортимента";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmLotsSelectAp_Load);
            this.Controls.SetChildIndex(this.gpbSearch, 0);
            this.Controls.SetChildIndex(this.armStatusBar1, 0);
            this.Controls.SetChildIndex(this.buttonRefresh, 0);
            this.Controls.SetChildIndex(this.armGroupBox2, 0);
            this.Controls.SetChildIndex(this.scMain, 0);
            this.Controls.SetChildIndex(this.chkShowDescription, 0);
            this.Controls.SetChildIndex(this.armGroupBox1, 0);
            this.gpbSearch.ResumeLayout(false);
            this.gpbSearch.PerformLayout();
            this.armGroupBox2.ResumeLayout(false);
            this.armGroupBox2.PerformLayout();
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.scLot.Panel1.ResumeLayout(false);
            this.scLot.Panel1.PerformLayout();
            this.scLot.Panel2.ResumeLayout(false);
            this.scLot.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scLot)).EndInit();
            this.scLot.ResumeLayout(false);
            this.scAnalog.Panel1.ResumeLayout(false);
            this.scAnalog.Panel2.ResumeLayout(false);
            this.scAnalog.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scAnalog)).EndInit();
            this.scAnalog.ResumeLayout(false);
            this.tcSynAnalog.ResumeLayout(false);
            this.tpAnalog.ResumeLayout(false);
            this.tpSyn.ResumeLayout(false);
            this.armGroupBox1.ResumeLayout(false);
            this.armGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ralraRex.ARMCommon.Controls.ARMGroupBox gpbSearch;
        private ralraRex.ARMCasherNew.Controls.ARMStatusBar armStatusBar1;
        private ralraRex.ARMCommon.Controls.ARMButton buttonRefresh;
        private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox txtSearch;
        private System.Windows.Forms.ToolTip ttDescription;
        private ralraRex.ARMCommon.Controls.ARMLabel label11;
        private System.Windows.Forms.ImageList imageList;
        protected ralraRex.ARMCommon.Controls.ARMGroupBox armGroupBox2;
        protected ralraRex.ARMCommon.Controls.ARMLabel armLabel5;
        private System.Windows.Forms.SplitContainer scMain;
        private System.Windows.Forms.SplitContainer scLot;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdMain;
        private ralraRex.ARMCommon.Controls.ARMLabel lblDetail;
        private ralraRex.ARMCommon.Controls.ARMLabel label4;
        private System.Windows.Forms.SplitContainer scAnalog;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdAnalog;
        private ralraRex.ARMCommon.Controls.ARMLabel label5;
        private ralraRex.ARMCommon.Controls.ARMCheckBox chkShowDescription;
        private System.Windows.Forms.TreeView trvMain;
        private System.Windows.Forms.TreeView trvDetail;
        private ralraRex.ARMCommon.Controls.ARMTextBox txtContraIndication;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel1;
        private ralraRex.ARMCommon.Controls.ARMTextBox txtIndication;
        private ralraRex.ARMCommon.Controls.ARMGroupBox armGroupBox1;
        private System.Windows.Forms.TabControl tcSynAnalog;
        private System.Windows.Forms.TabPage tpAnalog;
        private System.Windows.Forms.TabPage tpSyn;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdSynS;
    }
}
