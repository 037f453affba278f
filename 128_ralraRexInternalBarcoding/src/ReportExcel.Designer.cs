namespace ralraRex.InternalBarcoding
{
    partial class ReportExcel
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportExcel));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.clearValuesButton = new System.Windows.Forms.ToolStripButton();
            this.checkSaveFile = new System.Windows.Forms.CheckBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.ralraRexNumericEdit1 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit2 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit3 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit4 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit5 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit6 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit7 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.ralraRexNumericEdit8 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit9 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit10 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit11 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.label33 = new System.Windows.Forms.Label();
            this.ralraRexNumericEdit12 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit13 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.ralraRexNumericEdit14 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.label36 = new System.Windows.Forms.Label();
            this.ralraRexNumericEdit15 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit16 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label37 = new System.Windows.Forms.Label();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.ralraRexNumericEdit17 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericEdit18 = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.tabPageStell = new System.Windows.Forms.TabPage();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.txtStellLeftField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtStellRightField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtStellBottomField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtStellTopField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.label44 = new System.Windows.Forms.Label();
            this.txtStellVPageBreak = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtStellHPageBreak = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.txtStellLabelsOnHorizon = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.label47 = new System.Windows.Forms.Label();
            this.txtStellColumnsInLabel = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtStellRowsInLabel = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label48 = new System.Windows.Forms.Label();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.label49 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.txtStellScalingPercentVert = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtStellScalingPercentHor = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.chkStellFitTo1PageWide = new System.Windows.Forms.CheckBox();
            this.chkStellScalingBoth = new System.Windows.Forms.CheckBox();
            this.chkStellScalingBarcode = new System.Windows.Forms.CheckBox();
            this.chkStellScalingFonts = new System.Windows.Forms.CheckBox();
            this.tabPageEtik = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.txtEtikLeftField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtEtikRightField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtEtikBottomField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtEtikTopField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtEtikVPageBreak = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtEtikHPageBreak = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label14 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtEtikLabelsOnHorizon = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtEtikColumnsInLabel = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtEtikRowsInLabel = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtEtikScalingPercentVert = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtEtikScalingPercentHor = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkEtikFitTo1PageWide = new System.Windows.Forms.CheckBox();
            this.chkEtikScalingBoth = new System.Windows.Forms.CheckBox();
            this.chkEtikScalingBarcode = new System.Windows.Forms.CheckBox();
            this.chkEtikScalingFonts = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageZen = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtZenLeftField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtZenRightField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtZenBottomField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtZenTopField = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtZenVPageBreak = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtZenHPageBreak = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.txtZenLabelsOnHorizon = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.txtZenColumnsInLabel = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtZenRowsInLabel = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label27 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.txtZenScalingPercentVert = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.txtZenScalingPercentHor = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.chkZenFitTo1PageWide = new System.Windows.Forms.CheckBox();
            this.chkZenScalingBoth = new System.Windows.Forms.CheckBox();
            this.chkZenScalingBarcode = new System.Windows.Forms.CheckBox();
            this.chkZenScalingFonts = new System.Windows.Forms.CheckBox();
            this.toolStrip1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit7)).BeginInit();
            this.groupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit11)).BeginInit();
            this.groupBox13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit14)).BeginInit();
            this.groupBox14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit16)).BeginInit();
            this.groupBox15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit18)).BeginInit();
            this.groupBox16.SuspendLayout();
            this.tabPageStell.SuspendLayout();
            this.groupBox17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellLeftField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellRightField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellBottomField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellTopField)).BeginInit();
            this.groupBox18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellVPageBreak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellHPageBreak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellLabelsOnHorizon)).BeginInit();
            this.groupBox19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellColumnsInLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellRowsInLabel)).BeginInit();
            this.groupBox20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellScalingPercentVert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellScalingPercentHor)).BeginInit();
            this.groupBox21.SuspendLayout();
            this.tabPageEtik.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikLeftField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikRightField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikBottomField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikTopField)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikVPageBreak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikHPageBreak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikLabelsOnHorizon)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikColumnsInLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikRowsInLabel)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikScalingPercentVert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikScalingPercentHor)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageZen.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenLeftField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenRightField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenBottomField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenTopField)).BeginInit();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenVPageBreak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenHPageBreak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenLabelsOnHorizon)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenColumnsInLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenRowsInLabel)).BeginInit();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenScalingPercentVert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenScalingPercentHor)).BeginInit();
            this.groupBox11.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(229, 504);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(97, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Сохранить";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(361, 504);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(97, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearValuesButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(680, 25);
            this.toolStrip1.TabIndex = 101;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // clearValuesButton
            // 
            this.clearValuesButton.Image = ((System.Drawing.Image)(resources.GetObject("clearValuesButton.Image")));
            this.clearValuesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clearValuesButton.Name = "clearValuesButton";
            this.clearValuesButton.Size = new System.Drawing.Size(79, 22);
            this.clearValuesButton.Text = "Очистить";
            this.clearValuesButton.ToolTipText = "Значения по умолчанию";
            this.clearValuesButton.Click += new System.EventHandler(this.clearValuesButton_Click);
            // 
            // checkSaveFile
            // 
            this.checkSaveFile.AutoSize = true;
            this.checkSaveFile.Location = new System.Drawing.Point(102, 4);
            this.checkSaveFile.Name = "checkSaveFile";
            this.checkSaveFile.Size = new System.Drawing.Size(147, 17);
            this.checkSaveFile.TabIndex = 102;
            this.checkSaveFile.Text = "Сохранить отчет в файл";
            this.checkSaveFile.UseVisualStyleBackColor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.ralraRexNumericEdit1);
            this.tabPage1.Controls.Add(this.ralraRexNumericEdit2);
            this.tabPage1.Controls.Add(this.ralraRexNumericEdit3);
            this.tabPage1.Controls.Add(this.ralraRexNumericEdit4);
            this.tabPage1.Controls.Add(this.ralraRexNumericEdit5);
            this.tabPage1.Controls.Add(this.ralraRexNumericEdit6);
            this.tabPage1.Controls.Add(this.ralraRexNumericEdit7);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(651, 370);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Ценники";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(359, 298);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(249, 46);
            this.label5.TabIndex = 117;
            this.label5.Text = "Количество ценников по вертикали, после которых формируется горизонтальный разрыв страницы";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(356, 236);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(248, 45);
            this.label8.TabIndex = 116;
            this.label8.Text = "Количество ценников по горизонтали, после которых формируется вертикальный разрыв страницы";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(78, 298);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(161, 36);
            this.label9.TabIndex = 115;
            this.label9.Text = "Количество рядов Excel в одном ценнике";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(75, 236);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(164, 33);
            this.label10.TabIndex = 114;
            this.label10.Text = "Количество колонок Excel в одном ценнике";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(84, 158);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(175, 41);
            this.label11.TabIndex = 113;
            this.label11.Text = "Количество ценников по горизонтали";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.checkBox2);
            this.groupBox2.Controls.Add(this.checkBox3);
            this.groupBox2.Location = new System.Drawing.Point(286, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(320, 190);
            this.groupBox2.TabIndex = 112;
            this.groupBox2.TabStop = false;
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(25, 17);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(289, 59);
            this.checkBox1.TabIndex = 105;
            this.checkBox1.Text = "Установить одинаковое масштабирование по горизонтали и по вертикали";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Location = new System.Drawing.Point(25, 73);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(274, 54);
            this.checkBox2.TabIndex = 106;
            this.checkBox2.Text = "Масшабировать изображения, баркод по размеру указанной для них области в шаблоне";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Location = new System.Drawing.Point(25, 147);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(205, 17);
            this.checkBox3.TabIndex = 106;
            this.checkBox3.Text = "Масшабировать размеры шрифтов";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // ralraRexNumericEdit1
            // 
            this.ralraRexNumericEdit1.Location = new System.Drawing.Point(20, 156);
            this.ralraRexNumericEdit1.Name = "ralraRexNumericEdit1";
            this.ralraRexNumericEdit1.Size = new System.Drawing.Size(49, 20);
            this.ralraRexNumericEdit1.TabIndex = 111;
            this.ralraRexNumericEdit1.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // ralraRexNumericEdit2
            // 
            this.ralraRexNumericEdit2.Location = new System.Drawing.Point(295, 298);
            this.ralraRexNumericEdit2.Name = "ralraRexNumericEdit2";
            this.ralraRexNumericEdit2.Size = new System.Drawing.Size(39, 20);
            this.ralraRexNumericEdit2.TabIndex = 110;
            this.ralraRexNumericEdit2.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // ralraRexNumericEdit3
            // 
            this.ralraRexNumericEdit3.Location = new System.Drawing.Point(295, 236);
            this.ralraRexNumericEdit3.Name = "ralraRexNumericEdit3";
            this.ralraRexNumericEdit3.Size = new System.Drawing.Size(39, 20);
            this.ralraRexNumericEdit3.TabIndex = 109;
            this.ralraRexNumericEdit3.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // ralraRexNumericEdit4
            // 
            this.ralraRexNumericEdit4.Location = new System.Drawing.Point(15, 298);
            this.ralraRexNumericEdit4.Name = "ralraRexNumericEdit4";
            this.ralraRexNumericEdit4.Size = new System.Drawing.Size(39, 20);
            this.ralraRexNumericEdit4.TabIndex = 108;
            this.ralraRexNumericEdit4.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // ralraRexNumericEdit5
            // 
            this.ralraRexNumericEdit5.Location = new System.Drawing.Point(15, 236);
            this.ralraRexNumericEdit5.Name = "ralraRexNumericEdit5";
            this.ralraRexNumericEdit5.Size = new System.Drawing.Size(39, 20);
            this.ralraRexNumericEdit5.TabIndex = 107;
            this.ralraRexNumericEdit5.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // ralraRexNumericEdit6
            // 
            this.ralraRexNumericEdit6.BackColor = System.Drawing.Color.Yellow;
            this.ralraRexNumericEdit6.InterceptArrowKeys = false;
            this.ralraRexNumericEdit6.Location = new System.Drawing.Point(20, 28);
            this.ralraRexNumericEdit6.Name = "ralraRexNumericEdit6";
            this.ralraRexNumericEdit6.Size = new System.Drawing.Size(49, 20);
            this.ralraRexNumericEdit6.TabIndex = 103;
            this.ralraRexNumericEdit6.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // ralraRexNumericEdit7
            // 
            this.ralraRexNumericEdit7.InterceptArrowKeys = false;
            this.ralraRexNumericEdit7.Location = new System.Drawing.Point(20, 92);
            this.ralraRexNumericEdit7.Name = "ralraRexNumericEdit7";
            this.ralraRexNumericEdit7.Size = new System.Drawing.Size(49, 20);
            this.ralraRexNumericEdit7.TabIndex = 103;
            this.ralraRexNumericEdit7.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(84, 26);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(196, 50);
            this.label12.TabIndex = 104;
            this.label12.Text = "Масштаб ценников к исходному размеру по горизонтали";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(84, 94);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(196, 42);
            this.label13.TabIndex = 104;
            this.label13.Text = "Масштаб ценников к исходному размеру по вертикали";
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(651, 370);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Этикетки";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label29);
            this.groupBox12.Controls.Add(this.label30);
            this.groupBox12.Controls.Add(this.label31);
            this.groupBox12.Controls.Add(this.label32);
            this.groupBox12.Controls.Add(this.ralraRexNumericEdit8);
            this.groupBox12.Controls.Add(this.ralraRexNumericEdit9);
            this.groupBox12.Controls.Add(this.ralraRexNumericEdit10);
            this.groupBox12.Controls.Add(this.ralraRexNumericEdit11);
            this.groupBox12.Location = new System.Drawing.Point(19, 227);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(265, 176);
            this.groupBox12.TabIndex = 136;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Поля (мм):";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(73, 134);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(47, 13);
            this.label29.TabIndex = 7;
            this.label29.Text = "Нижнее";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(147, 81);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(45, 13);
            this.label30.TabIndex = 6;
            this.label30.Text = "Правое";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(74, 31);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(49, 13);
            this.label31.TabIndex = 5;
            this.label31.Text = "Верхнее";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(18, 81);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(39, 13);
            this.label32.TabIndex = 4;
            this.label32.Text = "Левое";
            // 
            // ralraRexNumericEdit8
            // 
            this.ralraRexNumericEdit8.Location = new System.Drawing.Point(60, 79);
            this.ralraRexNumericEdit8.Name = "ralraRexNumericEdit8";
            this.ralraRexNumericEdit8.Size = new System.Drawing.Size(48, 20);
            this.ralraRexNumericEdit8.TabIndex = 3;
            this.ralraRexNumericEdit8.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // ralraRexNumericEdit9
            // 
            this.ralraRexNumericEdit9.Location = new System.Drawing.Point(194, 79);
            this.ralraRexNumericEdit9.Name = "ralraRexNumericEdit9";
            this.ralraRexNumericEdit9.Size = new System.Drawing.Size(48, 20);
            this.ralraRexNumericEdit9.TabIndex = 2;
            this.ralraRexNumericEdit9.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // ralraRexNumericEdit10
            // 
            this.ralraRexNumericEdit10.Location = new System.Drawing.Point(126, 132);
            this.ralraRexNumericEdit10.Name = "ralraRexNumericEdit10";
            this.ralraRexNumericEdit10.Size = new System.Drawing.Size(48, 20);
            this.ralraRexNumericEdit10.TabIndex = 1;
            this.ralraRexNumericEdit10.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // ralraRexNumericEdit11
            // 
            this.ralraRexNumericEdit11.Location = new System.Drawing.Point(126, 29);
            this.ralraRexNumericEdit11.Name = "ralraRexNumericEdit11";
            this.ralraRexNumericEdit11.Size = new System.Drawing.Size(48, 20);
            this.ralraRexNumericEdit11.TabIndex = 0;
            this.ralraRexNumericEdit11.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.label33);
            this.groupBox13.Controls.Add(this.ralraRexNumericEdit12);
            this.groupBox13.Controls.Add(this.ralraRexNumericEdit13);
            this.groupBox13.Controls.Add(this.label34);
            this.groupBox13.Controls.Add(this.label35);
            this.groupBox13.Controls.Add(this.ralraRexNumericEdit14);
            this.groupBox13.Location = new System.Drawing.Point(295, 227);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(337, 176);
            this.groupBox13.TabIndex = 135;
            this.groupBox13.TabStop = false;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(83, 26);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(248, 45);
            this.label33.TabIndex = 131;
            this.label33.Text = "Количество этикеток по горизонтали, после которых формируется вертикальный разрыв страницы";
            // 
            // ralraRexNumericEdit12
            // 
            this.ralraRexNumericEdit12.BackColor = System.Drawing.SystemColors.Window;
            this.ralraRexNumericEdit12.Location = new System.Drawing.Point(22, 29);
            this.ralraRexNumericEdit12.Name = "ralraRexNumericEdit12";
            this.ralraRexNumericEdit12.Size = new System.Drawing.Size(39, 20);
            this.ralraRexNumericEdit12.TabIndex = 124;
            this.ralraRexNumericEdit12.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // ralraRexNumericEdit13
            // 
            this.ralraRexNumericEdit13.Location = new System.Drawing.Point(22, 75);
            this.ralraRexNumericEdit13.Name = "ralraRexNumericEdit13";
            this.ralraRexNumericEdit13.Size = new System.Drawing.Size(39, 20);
            this.ralraRexNumericEdit13.TabIndex = 125;
            this.ralraRexNumericEdit13.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(83, 75);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(249, 46);
            this.label34.TabIndex = 132;
            this.label34.Text = "Количество этикеток по вертикали, после которых формируется горизонтальный разрыв страницы";
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(83, 134);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(214, 20);
            this.label35.TabIndex = 128;
            this.label35.Text = "Количество этикеток по горизонтали";
            // 
            // ralraRexNumericEdit14
            // 
            this.ralraRexNumericEdit14.BackColor = System.Drawing.Color.Yellow;
            this.ralraRexNumericEdit14.Location = new System.Drawing.Point(20, 132);
            this.ralraRexNumericEdit14.Name = "ralraRexNumericEdit14";
            this.ralraRexNumericEdit14.Size = new System.Drawing.Size(41, 20);
            this.ralraRexNumericEdit14.TabIndex = 126;
            this.ralraRexNumericEdit14.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.label36);
            this.groupBox14.Controls.Add(this.ralraRexNumericEdit15);
            this.groupBox14.Controls.Add(this.ralraRexNumericEdit16);
            this.groupBox14.Controls.Add(this.label37);
            this.groupBox14.Location = new System.Drawing.Point(13, 118);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(272, 103);
            this.groupBox14.TabIndex = 134;
            this.groupBox14.TabStop = false;
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(77, 60);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(161, 36);
            this.label36.TabIndex = 130;
            this.label36.Text = "Количество рядов Excel в одной этикетке";
            // 
            // ralraRexNumericEdit15
            // 
            this.ralraRexNumericEdit15.Location = new System.Drawing.Point(14, 17);
            this.ralraRexNumericEdit15.Name = "ralraRexNumericEdit15";
            this.ralraRexNumericEdit15.Size = new System.Drawing.Size(39, 20);
            this.ralraRexNumericEdit15.TabIndex = 122;
            this.ralraRexNumericEdit15.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // ralraRexNumericEdit16
            // 
            this.ralraRexNumericEdit16.Location = new System.Drawing.Point(14, 60);
            this.ralraRexNumericEdit16.Name = "ralraRexNumericEdit16";
            this.ralraRexNumericEdit16.Size = new System.Drawing.Size(39, 20);
            this.ralraRexNumericEdit16.TabIndex = 123;
            this.ralraRexNumericEdit16.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(74, 17);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(164, 33);
            this.label37.TabIndex = 129;
            this.label37.Text = "Количество колонок Excel в одной этикетке";
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.label38);
            this.groupBox15.Controls.Add(this.label39);
            this.groupBox15.Controls.Add(this.ralraRexNumericEdit17);
            this.groupBox15.Controls.Add(this.ralraRexNumericEdit18);
            this.groupBox15.Location = new System.Drawing.Point(13, 10);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(272, 102);
            this.groupBox15.TabIndex = 133;
            this.groupBox15.TabStop = false;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(80, 57);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(177, 42);
            this.label38.TabIndex = 120;
            this.label38.Text = "Масштаб этикеток к исходному размеру по вертикали";
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(80, 16);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(177, 50);
            this.label39.TabIndex = 121;
            this.label39.Text = "Масштаб этикеток к исходному размеру по горизонтали";
            // 
            // ralraRexNumericEdit17
            // 
            this.ralraRexNumericEdit17.BackColor = System.Drawing.Color.Yellow;
            this.ralraRexNumericEdit17.InterceptArrowKeys = false;
            this.ralraRexNumericEdit17.Location = new System.Drawing.Point(14, 57);
            this.ralraRexNumericEdit17.Name = "ralraRexNumericEdit17";
            this.ralraRexNumericEdit17.Size = new System.Drawing.Size(49, 20);
            this.ralraRexNumericEdit17.TabIndex = 118;
            this.ralraRexNumericEdit17.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // ralraRexNumericEdit18
            // 
            this.ralraRexNumericEdit18.BackColor = System.Drawing.Color.Yellow;
            this.ralraRexNumericEdit18.InterceptArrowKeys = false;
            this.ralraRexNumericEdit18.Location = new System.Drawing.Point(14, 17);
            this.ralraRexNumericEdit18.Name = "ralraRexNumericEdit18";
            this.ralraRexNumericEdit18.Size = new System.Drawing.Size(49, 20);
            this.ralraRexNumericEdit18.TabIndex = 119;
            this.ralraRexNumericEdit18.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.checkBox4);
            this.groupBox16.Controls.Add(this.checkBox5);
            this.groupBox16.Controls.Add(this.checkBox6);
            this.groupBox16.Controls.Add(this.checkBox7);
            this.groupBox16.Location = new System.Drawing.Point(295, 10);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(337, 211);
            this.groupBox16.TabIndex = 127;
            this.groupBox16.TabStop = false;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4.Location = new System.Drawing.Point(22, 167);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(275, 17);
            this.checkBox4.TabIndex = 107;
            this.checkBox4.Text = "Разместить этикетки на одну страницу в ширину";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.Location = new System.Drawing.Point(22, 16);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(289, 59);
            this.checkBox5.TabIndex = 105;
            this.checkBox5.Text = "Установить одинаковое масштабирование по горизонтали и по вертикали";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // checkBox6
            // 
            this.checkBox6.Checked = true;
            this.checkBox6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox6.Location = new System.Drawing.Point(22, 66);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(289, 45);
            this.checkBox6.TabIndex = 106;
            this.checkBox6.Text = "Масшабировать изображения, баркод по размеру указанной для них области в шаблоне";
            this.checkBox6.UseVisualStyleBackColor = true;
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.Checked = true;
            this.checkBox7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox7.Location = new System.Drawing.Point(22, 125);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(205, 17);
            this.checkBox7.TabIndex = 106;
            this.checkBox7.Text = "Масшабировать размеры шрифтов";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // tabPageStell
            // 
            this.tabPageStell.Controls.Add(this.groupBox17);
            this.tabPageStell.Controls.Add(this.groupBox18);
            this.tabPageStell.Controls.Add(this.groupBox19);
            this.tabPageStell.Controls.Add(this.groupBox20);
            this.tabPageStell.Controls.Add(this.groupBox21);
            this.tabPageStell.Location = new System.Drawing.Point(4, 22);
            this.tabPageStell.Name = "tabPageStell";
            this.tabPageStell.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStell.Size = new System.Drawing.Size(648, 417);
            this.tabPageStell.TabIndex = 3;
            this.tabPageStell.Text = "Стеллажные карточки";
            this.tabPageStell.UseVisualStyleBackColor = true;
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.label40);
            this.groupBox17.Controls.Add(this.label41);
            this.groupBox17.Controls.Add(this.label42);
            this.groupBox17.Controls.Add(this.label43);
            this.groupBox17.Controls.Add(this.txtStellLeftField);
            this.groupBox17.Controls.Add(this.txtStellRightField);
            this.groupBox17.Controls.Add(this.txtStellBottomField);
            this.groupBox17.Controls.Add(this.txtStellTopField);
            this.groupBox17.Location = new System.Drawing.Point(19, 227);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(265, 176);
            this.groupBox17.TabIndex = 136;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Поля (мм):";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(73, 134);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(47, 13);
            this.label40.TabIndex = 7;
            this.label40.Text = "Нижнее";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(147, 81);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(45, 13);
            this.label41.TabIndex = 6;
            this.label41.Text = "Правое";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(74, 31);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(49, 13);
            this.label42.TabIndex = 5;
            this.label42.Text = "Верхнее";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(18, 81);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(39, 13);
            this.label43.TabIndex = 4;
            this.label43.Text = "Левое";
            // 
            // txtStellLeftField
            // 
            this.txtStellLeftField.Location = new System.Drawing.Point(60, 79);
            this.txtStellLeftField.Name = "txtStellLeftField";
            this.txtStellLeftField.Size = new System.Drawing.Size(48, 20);
            this.txtStellLeftField.TabIndex = 3;
            this.txtStellLeftField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtStellRightField
            // 
            this.txtStellRightField.Location = new System.Drawing.Point(194, 79);
            this.txtStellRightField.Name = "txtStellRightField";
            this.txtStellRightField.Size = new System.Drawing.Size(48, 20);
            this.txtStellRightField.TabIndex = 2;
            this.txtStellRightField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtStellBottomField
            // 
            this.txtStellBottomField.Location = new System.Drawing.Point(126, 132);
            this.txtStellBottomField.Name = "txtStellBottomField";
            this.txtStellBottomField.Size = new System.Drawing.Size(48, 20);
            this.txtStellBottomField.TabIndex = 1;
            this.txtStellBottomField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtStellTopField
            // 
            this.txtStellTopField.Location = new System.Drawing.Point(126, 29);
            this.txtStellTopField.Name = "txtStellTopField";
            this.txtStellTopField.Size = new System.Drawing.Size(48, 20);
            this.txtStellTopField.TabIndex = 0;
            this.txtStellTopField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.label44);
            this.groupBox18.Controls.Add(this.txtStellVPageBreak);
            this.groupBox18.Controls.Add(this.txtStellHPageBreak);
            this.groupBox18.Controls.Add(this.label45);
            this.groupBox18.Controls.Add(this.label46);
            this.groupBox18.Controls.Add(this.txtStellLabelsOnHorizon);
            this.groupBox18.Location = new System.Drawing.Point(295, 227);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(337, 176);
            this.groupBox18.TabIndex = 135;
            this.groupBox18.TabStop = false;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(83, 26);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(248, 45);
            this.label44.TabIndex = 131;
            this.label44.Text = "Количество карточек по горизонтали, после которых формируется вертикальный разрыв страницы";
            // 
            // txtStellVPageBreak
            // 
            this.txtStellVPageBreak.BackColor = System.Drawing.SystemColors.Window;
            this.txtStellVPageBreak.Location = new System.Drawing.Point(22, 29);
            this.txtStellVPageBreak.Name = "txtStellVPageBreak";
            this.txtStellVPageBreak.Size = new System.Drawing.Size(39, 20);
            this.txtStellVPageBreak.TabIndex = 124;
            this.txtStellVPageBreak.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // txtStellHPageBreak
            // 
            this.txtStellHPageBreak.Location = new System.Drawing.Point(22, 75);
            this.txtStellHPageBreak.Name = "txtStellHPageBreak";
            this.txtStellHPageBreak.Size = new System.Drawing.Size(39, 20);
            this.txtStellHPageBreak.TabIndex = 125;
            this.txtStellHPageBreak.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(83, 75);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(249, 46);
            this.label45.TabIndex = 132;
            this.label45.Text = "Количество карточек по вертикали, после которых формируется горизонтальный разрыв страницы";
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(83, 134);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(214, 20);
            this.label46.TabIndex = 128;
            this.label46.Text = "Количество карточек по горизонтали";
            // 
            // txtStellLabelsOnHorizon
            // 
            this.txtStellLabelsOnHorizon.BackColor = System.Drawing.Color.Yellow;
            this.txtStellLabelsOnHorizon.Location = new System.Drawing.Point(20, 132);
            this.txtStellLabelsOnHorizon.Name = "txtStellLabelsOnHorizon";
            this.txtStellLabelsOnHorizon.Size = new System.Drawing.Size(41, 20);
            this.txtStellLabelsOnHorizon.TabIndex = 126;
            this.txtStellLabelsOnHorizon.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.label47);
            this.groupBox19.Controls.Add(this.txtStellColumnsInLabel);
            this.groupBox19.Controls.Add(this.txtStellRowsInLabel);
            this.groupBox19.Controls.Add(this.label48);
            this.groupBox19.Location = new System.Drawing.Point(13, 118);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(272, 103);
            this.groupBox19.TabIndex = 134;
            this.groupBox19.TabStop = false;
            // 
            // label47
            // 
            this.label47.Location = new System.Drawing.Point(77, 60);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(161, 36);
            this.label47.TabIndex = 130;
            this.label47.Text = "Количество рядов Excel в одной карточке";
            // 
            // txtStellColumnsInLabel
            // 
            this.txtStellColumnsInLabel.Location = new System.Drawing.Point(14, 17);
            this.txtStellColumnsInLabel.Name = "txtStellColumnsInLabel";
            this.txtStellColumnsInLabel.Size = new System.Drawing.Size(39, 20);
            this.txtStellColumnsInLabel.TabIndex = 122;
            this.txtStellColumnsInLabel.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // txtStellRowsInLabel
            // 
            this.txtStellRowsInLabel.Location = new System.Drawing.Point(14, 60);
            this.txtStellRowsInLabel.Name = "txtStellRowsInLabel";
            this.txtStellRowsInLabel.Size = new System.Drawing.Size(39, 20);
            this.txtStellRowsInLabel.TabIndex = 123;
            this.txtStellRowsInLabel.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // label48
            // 
            this.label48.Location = new System.Drawing.Point(74, 17);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(164, 33);
            this.label48.TabIndex = 129;
            this.label48.Text = "Количество колонок Excel в одной карточке";
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.label49);
            this.groupBox20.Controls.Add(this.label50);
            this.groupBox20.Controls.Add(this.txtStellScalingPercentVert);
            this.groupBox20.Controls.Add(this.txtStellScalingPercentHor);
            this.groupBox20.Location = new System.Drawing.Point(13, 10);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(272, 102);
            this.groupBox20.TabIndex = 133;
            this.groupBox20.TabStop = false;
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(80, 57);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(177, 42);
            this.label49.TabIndex = 120;
            this.label49.Text = "Масштаб карточек к исходному размеру по вертикали";
            // 
            // label50
            // 
            this.label50.Location = new System.Drawing.Point(80, 16);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(177, 50);
            this.label50.TabIndex = 121;
            this.label50.Text = "Масштаб карточек к исходному размеру по горизонтали";
            // 
            // txtStellScalingPercentVert
            // 
            this.txtStellScalingPercentVert.BackColor = System.Drawing.Color.Yellow;
            this.txtStellScalingPercentVert.InterceptArrowKeys = false;
            this.txtStellScalingPercentVert.Location = new System.Drawing.Point(14, 57);
            this.txtStellScalingPercentVert.Name = "txtStellScalingPercentVert";
            this.txtStellScalingPercentVert.Size = new System.Drawing.Size(49, 20);
            this.txtStellScalingPercentVert.TabIndex = 118;
            this.txtStellScalingPercentVert.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.txtStellScalingPercentVert.ValueChanged += new System.EventHandler(this.txtStellScalingPercentVert_ValueChanged);
            this.txtStellScalingPercentVert.Leave += new System.EventHandler(this.txtStellScalingPercentVert_ValueChanged);
            // 
            // txtStellScalingPercentHor
            // 
            this.txtStellScalingPercentHor.BackColor = System.Drawing.Color.Yellow;
            this.txtStellScalingPercentHor.InterceptArrowKeys = false;
            this.txtStellScalingPercentHor.Location = new System.Drawing.Point(14, 17);
            this.txtStellScalingPercentHor.Name = "txtStellScalingPercentHor";
            this.txtStellScalingPercentHor.Size = new System.Drawing.Size(49, 20);
            this.txtStellScalingPercentHor.TabIndex = 119;
            this.txtStellScalingPercentHor.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.txtStellScalingPercentHor.ValueChanged += new System.EventHandler(this.txtStellScalingPercentHor_ValueChanged);
            this.txtStellScalingPercentHor.Leave += new System.EventHandler(this.txtStellScalingPercentHor_ValueChanged);
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.chkStellFitTo1PageWide);
            this.groupBox21.Controls.Add(this.chkStellScalingBoth);
            this.groupBox21.Controls.Add(this.chkStellScalingBarcode);
            this.groupBox21.Controls.Add(this.chkStellScalingFonts);
            this.groupBox21.Location = new System.Drawing.Point(295, 10);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(337, 211);
            this.groupBox21.TabIndex = 127;
            this.groupBox21.TabStop = false;
            // 
            // chkStellFitTo1PageWide
            // 
            this.chkStellFitTo1PageWide.AutoSize = true;
            this.chkStellFitTo1PageWide.Checked = true;
            this.chkStellFitTo1PageWide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStellFitTo1PageWide.Location = new System.Drawing.Point(22, 167);
            this.chkStellFitTo1PageWide.Name = "chkStellFitTo1PageWide";
            this.chkStellFitTo1PageWide.Size = new System.Drawing.Size(275, 17);
            this.chkStellFitTo1PageWide.TabIndex = 107;
            this.chkStellFitTo1PageWide.Text = "Разместить карточки на одну страницу в ширину";
            this.chkStellFitTo1PageWide.UseVisualStyleBackColor = true;
            this.chkStellFitTo1PageWide.CheckedChanged += new System.EventHandler(this.chkStellFitTo1PageWide_CheckedChanged);
            // 
            // chkStellScalingBoth
            // 
            this.chkStellScalingBoth.Checked = true;
            this.chkStellScalingBoth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStellScalingBoth.Location = new System.Drawing.Point(22, 16);
            this.chkStellScalingBoth.Name = "chkStellScalingBoth";
            this.chkStellScalingBoth.Size = new System.Drawing.Size(289, 59);
            this.chkStellScalingBoth.TabIndex = 105;
            this.chkStellScalingBoth.Text = "Установить одинаковое масштабирование по горизонтали и по вертикали";
            this.chkStellScalingBoth.UseVisualStyleBackColor = true;
            // 
            // chkStellScalingBarcode
            // 
            this.chkStellScalingBarcode.Checked = true;
            this.chkStellScalingBarcode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStellScalingBarcode.Location = new System.Drawing.Point(22, 66);
            this.chkStellScalingBarcode.Name = "chkStellScalingBarcode";
            this.chkStellScalingBarcode.Size = new System.Drawing.Size(289, 45);
            this.chkStellScalingBarcode.TabIndex = 106;
            this.chkStellScalingBarcode.Text = "Масшабировать изображения по размеру указанной для них области в шаблоне";
            this.chkStellScalingBarcode.UseVisualStyleBackColor = true;
            // 
            // chkStellScalingFonts
            // 
            this.chkStellScalingFonts.AutoSize = true;
            this.chkStellScalingFonts.Checked = true;
            this.chkStellScalingFonts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStellScalingFonts.Location = new System.Drawing.Point(22, 125);
            this.chkStellScalingFonts.Name = "chkStellScalingFonts";
            this.chkStellScalingFonts.Size = new System.Drawing.Size(205, 17);
            this.chkStellScalingFonts.TabIndex = 106;
            this.chkStellScalingFonts.Text = "Масшабировать размеры шрифтов";
            this.chkStellScalingFonts.UseVisualStyleBackColor = true;
            // 
            // tabPageEtik
            // 
            this.tabPageEtik.Controls.Add(this.groupBox1);
            this.tabPageEtik.Controls.Add(this.groupBox6);
            this.tabPageEtik.Controls.Add(this.groupBox5);
            this.tabPageEtik.Controls.Add(this.groupBox4);
            this.tabPageEtik.Controls.Add(this.groupBox3);
            this.tabPageEtik.Location = new System.Drawing.Point(4, 22);
            this.tabPageEtik.Name = "tabPageEtik";
            this.tabPageEtik.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEtik.Size = new System.Drawing.Size(648, 417);
            this.tabPageEtik.TabIndex = 1;
            this.tabPageEtik.Text = "Штрих-коды";
            this.tabPageEtik.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label24);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.txtEtikLeftField);
            this.groupBox1.Controls.Add(this.txtEtikRightField);
            this.groupBox1.Controls.Add(this.txtEtikBottomField);
            this.groupBox1.Controls.Add(this.txtEtikTopField);
            this.groupBox1.Location = new System.Drawing.Point(19, 227);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(265, 176);
            this.groupBox1.TabIndex = 136;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Поля (мм):";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(73, 134);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(47, 13);
            this.label24.TabIndex = 7;
            this.label24.Text = "Нижнее";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(147, 81);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(45, 13);
            this.label23.TabIndex = 6;
            this.label23.Text = "Правое";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(74, 31);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(49, 13);
            this.label22.TabIndex = 5;
            this.label22.Text = "Верхнее";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(18, 81);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(39, 13);
            this.label21.TabIndex = 4;
            this.label21.Text = "Левое";
            // 
            // txtEtikLeftField
            // 
            this.txtEtikLeftField.Location = new System.Drawing.Point(60, 79);
            this.txtEtikLeftField.Name = "txtEtikLeftField";
            this.txtEtikLeftField.Size = new System.Drawing.Size(48, 20);
            this.txtEtikLeftField.TabIndex = 3;
            this.txtEtikLeftField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtEtikRightField
            // 
            this.txtEtikRightField.Location = new System.Drawing.Point(194, 79);
            this.txtEtikRightField.Name = "txtEtikRightField";
            this.txtEtikRightField.Size = new System.Drawing.Size(48, 20);
            this.txtEtikRightField.TabIndex = 2;
            this.txtEtikRightField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtEtikBottomField
            // 
            this.txtEtikBottomField.Location = new System.Drawing.Point(126, 132);
            this.txtEtikBottomField.Name = "txtEtikBottomField";
            this.txtEtikBottomField.Size = new System.Drawing.Size(48, 20);
            this.txtEtikBottomField.TabIndex = 1;
            this.txtEtikBottomField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtEtikTopField
            // 
            this.txtEtikTopField.Location = new System.Drawing.Point(126, 29);
            this.txtEtikTopField.Name = "txtEtikTopField";
            this.txtEtikTopField.Size = new System.Drawing.Size(48, 20);
            this.txtEtikTopField.TabIndex = 0;
            this.txtEtikTopField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.txtEtikVPageBreak);
            this.groupBox6.Controls.Add(this.txtEtikHPageBreak);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.txtEtikLabelsOnHorizon);
            this.groupBox6.Location = new System.Drawing.Point(295, 227);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(337, 176);
            this.groupBox6.TabIndex = 135;
            this.groupBox6.TabStop = false;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(83, 26);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(248, 45);
            this.label15.TabIndex = 131;
            this.label15.Text = "Количество этикеток по горизонтали, после которых формируется вертикальный разрыв страницы";
            // 
            // txtEtikVPageBreak
            // 
            this.txtEtikVPageBreak.BackColor = System.Drawing.SystemColors.Window;
            this.txtEtikVPageBreak.Location = new System.Drawing.Point(22, 29);
            this.txtEtikVPageBreak.Name = "txtEtikVPageBreak";
            this.txtEtikVPageBreak.Size = new System.Drawing.Size(39, 20);
            this.txtEtikVPageBreak.TabIndex = 124;
            this.txtEtikVPageBreak.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // txtEtikHPageBreak
            // 
            this.txtEtikHPageBreak.Location = new System.Drawing.Point(22, 75);
            this.txtEtikHPageBreak.Name = "txtEtikHPageBreak";
            this.txtEtikHPageBreak.Size = new System.Drawing.Size(39, 20);
            this.txtEtikHPageBreak.TabIndex = 125;
            this.txtEtikHPageBreak.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(83, 75);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(249, 46);
            this.label14.TabIndex = 132;
            this.label14.Text = "Количество этикеток по вертикали, после которых формируется горизонтальный разрыв страницы";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(83, 134);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(214, 20);
            this.label18.TabIndex = 128;
            this.label18.Text = "Количество этикеток по горизонтали";
            // 
            // txtEtikLabelsOnHorizon
            // 
            this.txtEtikLabelsOnHorizon.BackColor = System.Drawing.Color.Yellow;
            this.txtEtikLabelsOnHorizon.Location = new System.Drawing.Point(20, 132);
            this.txtEtikLabelsOnHorizon.Name = "txtEtikLabelsOnHorizon";
            this.txtEtikLabelsOnHorizon.Size = new System.Drawing.Size(41, 20);
            this.txtEtikLabelsOnHorizon.TabIndex = 126;
            this.txtEtikLabelsOnHorizon.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.txtEtikColumnsInLabel);
            this.groupBox5.Controls.Add(this.txtEtikRowsInLabel);
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Location = new System.Drawing.Point(13, 118);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(272, 103);
            this.groupBox5.TabIndex = 134;
            this.groupBox5.TabStop = false;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(77, 60);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(161, 36);
            this.label16.TabIndex = 130;
            this.label16.Text = "Количество рядов Excel в одной этикетке";
            // 
            // txtEtikColumnsInLabel
            // 
            this.txtEtikColumnsInLabel.Location = new System.Drawing.Point(14, 17);
            this.txtEtikColumnsInLabel.Name = "txtEtikColumnsInLabel";
            this.txtEtikColumnsInLabel.Size = new System.Drawing.Size(39, 20);
            this.txtEtikColumnsInLabel.TabIndex = 122;
            this.txtEtikColumnsInLabel.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // txtEtikRowsInLabel
            // 
            this.txtEtikRowsInLabel.Location = new System.Drawing.Point(14, 60);
            this.txtEtikRowsInLabel.Name = "txtEtikRowsInLabel";
            this.txtEtikRowsInLabel.Size = new System.Drawing.Size(39, 20);
            this.txtEtikRowsInLabel.TabIndex = 123;
            this.txtEtikRowsInLabel.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(74, 17);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(164, 33);
            this.label17.TabIndex = 129;
            this.label17.Text = "Количество колонок Excel в одной этикетке";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label20);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.txtEtikScalingPercentVert);
            this.groupBox4.Controls.Add(this.txtEtikScalingPercentHor);
            this.groupBox4.Location = new System.Drawing.Point(13, 10);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(272, 102);
            this.groupBox4.TabIndex = 133;
            this.groupBox4.TabStop = false;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(80, 57);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(177, 42);
            this.label20.TabIndex = 120;
            this.label20.Text = "Масштаб этикеток к исходному размеру по вертикали";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(80, 16);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(177, 50);
            this.label19.TabIndex = 121;
            this.label19.Text = "Масштаб этикеток к исходному размеру по горизонтали";
            // 
            // txtEtikScalingPercentVert
            // 
            this.txtEtikScalingPercentVert.BackColor = System.Drawing.Color.Yellow;
            this.txtEtikScalingPercentVert.InterceptArrowKeys = false;
            this.txtEtikScalingPercentVert.Location = new System.Drawing.Point(14, 57);
            this.txtEtikScalingPercentVert.Name = "txtEtikScalingPercentVert";
            this.txtEtikScalingPercentVert.Size = new System.Drawing.Size(49, 20);
            this.txtEtikScalingPercentVert.TabIndex = 118;
            this.txtEtikScalingPercentVert.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.txtEtikScalingPercentVert.ValueChanged += new System.EventHandler(this.txtEtikScalingPercentVert_ValueChanged);
            this.txtEtikScalingPercentVert.Leave += new System.EventHandler(this.txtEtikScalingPercentVert_ValueChanged);
            // 
            // txtEtikScalingPercentHor
            // 
            this.txtEtikScalingPercentHor.BackColor = System.Drawing.Color.Yellow;
            this.txtEtikScalingPercentHor.InterceptArrowKeys = false;
            this.txtEtikScalingPercentHor.Location = new System.Drawing.Point(14, 17);
            this.txtEtikScalingPercentHor.Name = "txtEtikScalingPercentHor";
            this.txtEtikScalingPercentHor.Size = new System.Drawing.Size(49, 20);
            this.txtEtikScalingPercentHor.TabIndex = 119;
            this.txtEtikScalingPercentHor.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.txtEtikScalingPercentHor.ValueChanged += new System.EventHandler(this.txtEtikScalingPercentHor_ValueChanged);
            this.txtEtikScalingPercentHor.Leave += new System.EventHandler(this.txtEtikScalingPercentHor_ValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkEtikFitTo1PageWide);
            this.groupBox3.Controls.Add(this.chkEtikScalingBoth);
            this.groupBox3.Controls.Add(this.chkEtikScalingBarcode);
            this.groupBox3.Controls.Add(this.chkEtikScalingFonts);
            this.groupBox3.Location = new System.Drawing.Point(295, 10);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(337, 211);
            this.groupBox3.TabIndex = 127;
            this.groupBox3.TabStop = false;
            // 
            // chkEtikFitTo1PageWide
            // 
            this.chkEtikFitTo1PageWide.AutoSize = true;
            this.chkEtikFitTo1PageWide.Checked = true;
            this.chkEtikFitTo1PageWide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEtikFitTo1PageWide.Location = new System.Drawing.Point(22, 167);
            this.chkEtikFitTo1PageWide.Name = "chkEtikFitTo1PageWide";
            this.chkEtikFitTo1PageWide.Size = new System.Drawing.Size(275, 17);
            this.chkEtikFitTo1PageWide.TabIndex = 107;
            this.chkEtikFitTo1PageWide.Text = "Разместить этикетки на одну страницу в ширину";
            this.chkEtikFitTo1PageWide.UseVisualStyleBackColor = true;
            this.chkEtikFitTo1PageWide.CheckedChanged += new System.EventHandler(this.chkEtikFitTo1PageWide_CheckedChanged);
            // 
            // chkEtikScalingBoth
            // 
            this.chkEtikScalingBoth.Checked = true;
            this.chkEtikScalingBoth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEtikScalingBoth.Location = new System.Drawing.Point(22, 16);
            this.chkEtikScalingBoth.Name = "chkEtikScalingBoth";
            this.chkEtikScalingBoth.Size = new System.Drawing.Size(289, 59);
            this.chkEtikScalingBoth.TabIndex = 105;
            this.chkEtikScalingBoth.Text = "Установить одинаковое масштабирование по горизонтали и по вертикали";
            this.chkEtikScalingBoth.UseVisualStyleBackColor = true;
            // 
            // chkEtikScalingBarcode
            // 
            this.chkEtikScalingBarcode.Checked = true;
            this.chkEtikScalingBarcode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEtikScalingBarcode.Location = new System.Drawing.Point(22, 66);
            this.chkEtikScalingBarcode.Name = "chkEtikScalingBarcode";
            this.chkEtikScalingBarcode.Size = new System.Drawing.Size(289, 45);
            this.chkEtikScalingBarcode.TabIndex = 106;
            this.chkEtikScalingBarcode.Text = "Масшабировать изображения штрих-кода по размеру указанной для них области в шаблоне";
            this.chkEtikScalingBarcode.UseVisualStyleBackColor = true;
            // 
            // chkEtikScalingFonts
            // 
            this.chkEtikScalingFonts.AutoSize = true;
            this.chkEtikScalingFonts.Checked = true;
            this.chkEtikScalingFonts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEtikScalingFonts.Location = new System.Drawing.Point(22, 125);
            this.chkEtikScalingFonts.Name = "chkEtikScalingFonts";
            this.chkEtikScalingFonts.Size = new System.Drawing.Size(205, 17);
            this.chkEtikScalingFonts.TabIndex = 106;
            this.chkEtikScalingFonts.Text = "Масшабировать размеры шрифтов";
            this.chkEtikScalingFonts.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageZen);
            this.tabControl1.Controls.Add(this.tabPageEtik);
            this.tabControl1.Controls.Add(this.tabPageStell);
            this.tabControl1.Location = new System.Drawing.Point(11, 39);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(656, 443);
            this.tabControl1.TabIndex = 107;
            // 
            // tabPageZen
            // 
            this.tabPageZen.Controls.Add(this.groupBox7);
            this.tabPageZen.Controls.Add(this.groupBox8);
            this.tabPageZen.Controls.Add(this.groupBox9);
            this.tabPageZen.Controls.Add(this.groupBox10);
            this.tabPageZen.Controls.Add(this.groupBox11);
            this.tabPageZen.Location = new System.Drawing.Point(4, 22);
            this.tabPageZen.Name = "tabPageZen";
            this.tabPageZen.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageZen.Size = new System.Drawing.Size(648, 417);
            this.tabPageZen.TabIndex = 4;
            this.tabPageZen.Text = "Ценники";
            this.tabPageZen.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label1);
            this.groupBox7.Controls.Add(this.label2);
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Controls.Add(this.label4);
            this.groupBox7.Controls.Add(this.txtZenLeftField);
            this.groupBox7.Controls.Add(this.txtZenRightField);
            this.groupBox7.Controls.Add(this.txtZenBottomField);
            this.groupBox7.Controls.Add(this.txtZenTopField);
            this.groupBox7.Location = new System.Drawing.Point(19, 227);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(265, 176);
            this.groupBox7.TabIndex = 136;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Поля (мм):";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(73, 134);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Нижнее";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Правое";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(74, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Верхнее";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Левое";
            // 
            // txtZenLeftField
            // 
            this.txtZenLeftField.Location = new System.Drawing.Point(60, 79);
            this.txtZenLeftField.Name = "txtZenLeftField";
            this.txtZenLeftField.Size = new System.Drawing.Size(48, 20);
            this.txtZenLeftField.TabIndex = 3;
            this.txtZenLeftField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtZenRightField
            // 
            this.txtZenRightField.Location = new System.Drawing.Point(194, 79);
            this.txtZenRightField.Name = "txtZenRightField";
            this.txtZenRightField.Size = new System.Drawing.Size(48, 20);
            this.txtZenRightField.TabIndex = 2;
            this.txtZenRightField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtZenBottomField
            // 
            this.txtZenBottomField.Location = new System.Drawing.Point(126, 132);
            this.txtZenBottomField.Name = "txtZenBottomField";
            this.txtZenBottomField.Size = new System.Drawing.Size(48, 20);
            this.txtZenBottomField.TabIndex = 1;
            this.txtZenBottomField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // txtZenTopField
            // 
            this.txtZenTopField.Location = new System.Drawing.Point(126, 29);
            this.txtZenTopField.Name = "txtZenTopField";
            this.txtZenTopField.Size = new System.Drawing.Size(48, 20);
            this.txtZenTopField.TabIndex = 0;
            this.txtZenTopField.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label6);
            this.groupBox8.Controls.Add(this.txtZenVPageBreak);
            this.groupBox8.Controls.Add(this.txtZenHPageBreak);
            this.groupBox8.Controls.Add(this.label7);
            this.groupBox8.Controls.Add(this.label25);
            this.groupBox8.Controls.Add(this.txtZenLabelsOnHorizon);
            this.groupBox8.Location = new System.Drawing.Point(295, 227);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(337, 176);
            this.groupBox8.TabIndex = 135;
            this.groupBox8.TabStop = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(83, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(248, 45);
            this.label6.TabIndex = 131;
            this.label6.Text = "Количество ценников по горизонтали, после которых формируется вертикальный разрыв страницы";
            // 
            // txtZenVPageBreak
            // 
            this.txtZenVPageBreak.BackColor = System.Drawing.SystemColors.Window;
            this.txtZenVPageBreak.Location = new System.Drawing.Point(22, 29);
            this.txtZenVPageBreak.Name = "txtZenVPageBreak";
            this.txtZenVPageBreak.Size = new System.Drawing.Size(39, 20);
            this.txtZenVPageBreak.TabIndex = 124;
            this.txtZenVPageBreak.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // txtZenHPageBreak
            // 
            this.txtZenHPageBreak.Location = new System.Drawing.Point(22, 75);
            this.txtZenHPageBreak.Name = "txtZenHPageBreak";
            this.txtZenHPageBreak.Size = new System.Drawing.Size(39, 20);
            this.txtZenHPageBreak.TabIndex = 125;
            this.txtZenHPageBreak.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(83, 75);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(249, 46);
            this.label7.TabIndex = 132;
            this.label7.Text = "Количество ценнков по вертикали, после которых формируется горизонтальный разрыв страницы";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(83, 134);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(214, 20);
            this.label25.TabIndex = 128;
            this.label25.Text = "Количество ценников по горизонтали";
            // 
            // txtZenLabelsOnHorizon
            // 
            this.txtZenLabelsOnHorizon.BackColor = System.Drawing.Color.Yellow;
            this.txtZenLabelsOnHorizon.Location = new System.Drawing.Point(20, 132);
            this.txtZenLabelsOnHorizon.Name = "txtZenLabelsOnHorizon";
            this.txtZenLabelsOnHorizon.Size = new System.Drawing.Size(41, 20);
            this.txtZenLabelsOnHorizon.TabIndex = 126;
            this.txtZenLabelsOnHorizon.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label26);
            this.groupBox9.Controls.Add(this.txtZenColumnsInLabel);
            this.groupBox9.Controls.Add(this.txtZenRowsInLabel);
            this.groupBox9.Controls.Add(this.label27);
            this.groupBox9.Location = new System.Drawing.Point(13, 118);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(272, 103);
            this.groupBox9.TabIndex = 134;
            this.groupBox9.TabStop = false;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(77, 60);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(161, 36);
            this.label26.TabIndex = 130;
            this.label26.Text = "Количество рядов Excel в одном ценнике";
            // 
            // txtZenColumnsInLabel
            // 
            this.txtZenColumnsInLabel.Location = new System.Drawing.Point(14, 17);
            this.txtZenColumnsInLabel.Name = "txtZenColumnsInLabel";
            this.txtZenColumnsInLabel.Size = new System.Drawing.Size(39, 20);
            this.txtZenColumnsInLabel.TabIndex = 122;
            this.txtZenColumnsInLabel.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // txtZenRowsInLabel
            // 
            this.txtZenRowsInLabel.Location = new System.Drawing.Point(14, 60);
            this.txtZenRowsInLabel.Name = "txtZenRowsInLabel";
            this.txtZenRowsInLabel.Size = new System.Drawing.Size(39, 20);
            this.txtZenRowsInLabel.TabIndex = 123;
            this.txtZenRowsInLabel.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(74, 17);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(164, 33);
            this.label27.TabIndex = 129;
            this.label27.Text = "Количество колонок Excel в одном ценнике";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label28);
            this.groupBox10.Controls.Add(this.label51);
            this.groupBox10.Controls.Add(this.txtZenScalingPercentVert);
            this.groupBox10.Controls.Add(this.txtZenScalingPercentHor);
            this.groupBox10.Location = new System.Drawing.Point(13, 10);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(272, 102);
            this.groupBox10.TabIndex = 133;
            this.groupBox10.TabStop = false;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(80, 57);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(177, 42);
            this.label28.TabIndex = 120;
            this.label28.Text = "Масштаб ценников к исходному размеру по вертикали";
            // 
            // label51
            // 
            this.label51.Location = new System.Drawing.Point(80, 16);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(177, 36);
            this.label51.TabIndex = 121;
            this.label51.Text = "Масштаб ценников к исходному размеру по горизонтали";
            // 
            // txtZenScalingPercentVert
            // 
            this.txtZenScalingPercentVert.BackColor = System.Drawing.Color.Yellow;
            this.txtZenScalingPercentVert.InterceptArrowKeys = false;
            this.txtZenScalingPercentVert.Location = new System.Drawing.Point(14, 57);
            this.txtZenScalingPercentVert.Name = "txtZenScalingPercentVert";
            this.txtZenScalingPercentVert.Size = new System.Drawing.Size(49, 20);
            this.txtZenScalingPercentVert.TabIndex = 118;
            this.txtZenScalingPercentVert.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.txtZenScalingPercentVert.ValueChanged += new System.EventHandler(this.txtZenScalingPercentVert_ValueChanged);
            this.txtZenScalingPercentVert.Leave += new System.EventHandler(this.txtZenScalingPercentVert_ValueChanged);
            // 
            // txtZenScalingPercentHor
            // 
            this.txtZenScalingPercentHor.BackColor = System.Drawing.Color.Yellow;
            this.txtZenScalingPercentHor.InterceptArrowKeys = false;
            this.txtZenScalingPercentHor.Location = new System.Drawing.Point(14, 17);
            this.txtZenScalingPercentHor.Name = "txtZenScalingPercentHor";
            this.txtZenScalingPercentHor.Size = new System.Drawing.Size(49, 20);
            this.txtZenScalingPercentHor.TabIndex = 119;
            this.txtZenScalingPercentHor.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.txtZenScalingPercentHor.ValueChanged += new System.EventHandler(this.txtZenScalingPercentHor_ValueChanged);
            this.txtZenScalingPercentHor.Leave += new System.EventHandler(this.txtZenScalingPercentHor_ValueChanged);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.chkZenFitTo1PageWide);
            this.groupBox11.Controls.Add(this.chkZenScalingBoth);
            this.groupBox11.Controls.Add(this.chkZenScalingBarcode);
            this.groupBox11.Controls.Add(this.chkZenScalingFonts);
            this.groupBox11.Location = new System.Drawing.Point(295, 10);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(337, 211);
            this.groupBox11.TabIndex = 127;
            this.groupBox11.TabStop = false;
            // 
            // chkZenFitTo1PageWide
            // 
            this.chkZenFitTo1PageWide.AutoSize = true;
            this.chkZenFitTo1PageWide.Checked = true;
            this.chkZenFitTo1PageWide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkZenFitTo1PageWide.Location = new System.Drawing.Point(22, 167);
            this.chkZenFitTo1PageWide.Name = "chkZenFitTo1PageWide";
            this.chkZenFitTo1PageWide.Size = new System.Drawing.Size(271, 17);
            this.chkZenFitTo1PageWide.TabIndex = 107;
            this.chkZenFitTo1PageWide.Text = "Разместить ценники на одну страницу в ширину";
            this.chkZenFitTo1PageWide.UseVisualStyleBackColor = true;
            this.chkZenFitTo1PageWide.CheckedChanged += new System.EventHandler(this.chkZenFitTo1PageWide_CheckedChanged);
            // 
            // chkZenScalingBoth
            // 
            this.chkZenScalingBoth.Checked = true;
            this.chkZenScalingBoth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkZenScalingBoth.Location = new System.Drawing.Point(22, 16);
            this.chkZenScalingBoth.Name = "chkZenScalingBoth";
            this.chkZenScalingBoth.Size = new System.Drawing.Size(289, 59);
            this.chkZenScalingBoth.TabIndex = 105;
            this.chkZenScalingBoth.Text = "Установить одинаковое масштабирование по горизонтали и по вертикали";
            this.chkZenScalingBoth.UseVisualStyleBackColor = true;
            // 
            // chkZenScalingBarcode
            // 
            this.chkZenScalingBarcode.Checked = true;
            this.chkZenScalingBarcode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkZenScalingBarcode.Location = new System.Drawing.Point(22, 66);
            this.chkZenScalingBarcode.Name = "chkZenScalingBarcode";
            this.chkZenScalingBarcode.Size = new System.Drawing.Size(289, 45);
            this.chkZenScalingBarcode.TabIndex = 106;
            this.chkZenScalingBarcode.Text = "Масшабировать изображения, штрих-код по размеру указанной для них области в шаблоне";
            this.chkZenScalingBarcode.UseVisualStyleBackColor = true;
            // 
            // chkZenScalingFonts
            // 
            this.chkZenScalingFonts.AutoSize = true;
            this.chkZenScalingFonts.Checked = true;
            this.chkZenScalingFonts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkZenScalingFonts.Location = new System.Drawing.Point(22, 125);
            this.chkZenScalingFonts.Name = "chkZenScalingFonts";
            this.chkZenScalingFonts.Size = new System.Drawing.Size(205, 17);
            this.chkZenScalingFonts.TabIndex = 106;
            this.chkZenScalingFonts.Text = "Масшабировать размеры шрифтов";
            this.chkZenScalingFonts.UseVisualStyleBackColor = true;
            // 
            // ReportExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 552);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.checkSaveFile);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(688, 579);
            this.Name = "ReportExcel";
            this.Text = "Отчет в Excel формате";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportExcel_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit7)).EndInit();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit11)).EndInit();
            this.groupBox13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit14)).EndInit();
            this.groupBox14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit16)).EndInit();
            this.groupBox15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEdit18)).EndInit();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.tabPageStell.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellLeftField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellRightField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellBottomField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellTopField)).EndInit();
            this.groupBox18.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtStellVPageBreak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellHPageBreak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellLabelsOnHorizon)).EndInit();
            this.groupBox19.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtStellColumnsInLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellRowsInLabel)).EndInit();
            this.groupBox20.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtStellScalingPercentVert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStellScalingPercentHor)).EndInit();
            this.groupBox21.ResumeLayout(false);
            this.groupBox21.PerformLayout();
            this.tabPageEtik.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikLeftField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikRightField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikBottomField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikTopField)).EndInit();
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikVPageBreak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikHPageBreak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikLabelsOnHorizon)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikColumnsInLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikRowsInLabel)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikScalingPercentVert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEtikScalingPercentHor)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageZen.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenLeftField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenRightField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenBottomField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenTopField)).EndInit();
            this.groupBox8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtZenVPageBreak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenHPageBreak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenLabelsOnHorizon)).EndInit();
            this.groupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtZenColumnsInLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenRowsInLabel)).EndInit();
            this.groupBox10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtZenScalingPercentVert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZenScalingPercentHor)).EndInit();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton clearValuesButton;
        private System.Windows.Forms.CheckBox checkSaveFile;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit1;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit2;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit3;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit4;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit5;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit6;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit7;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit8;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit9;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit10;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit11;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.Label label33;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit12;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit13;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit14;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Label label36;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit15;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit16;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit17;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEdit18;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.TabPage tabPageStell;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellLeftField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellRightField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellBottomField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellTopField;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.Label label44;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellVPageBreak;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellHPageBreak;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellLabelsOnHorizon;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.Label label47;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellColumnsInLabel;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellRowsInLabel;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label50;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellScalingPercentVert;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtStellScalingPercentHor;
        private System.Windows.Forms.GroupBox groupBox21;
        private System.Windows.Forms.CheckBox chkStellFitTo1PageWide;
        private System.Windows.Forms.CheckBox chkStellScalingBoth;
        private System.Windows.Forms.CheckBox chkStellScalingBarcode;
        private System.Windows.Forms.CheckBox chkStellScalingFonts;
        private System.Windows.Forms.TabPage tabPageEtik;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikLeftField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikRightField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikBottomField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikTopField;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label15;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikVPageBreak;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikHPageBreak;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label18;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikLabelsOnHorizon;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label16;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikColumnsInLabel;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikRowsInLabel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikScalingPercentVert;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtEtikScalingPercentHor;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chkEtikFitTo1PageWide;
        private System.Windows.Forms.CheckBox chkEtikScalingBoth;
        private System.Windows.Forms.CheckBox chkEtikScalingBarcode;
        private System.Windows.Forms.CheckBox chkEtikScalingFonts;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageZen;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenLeftField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenRightField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenBottomField;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenTopField;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label6;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenVPageBreak;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenHPageBreak;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label25;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenLabelsOnHorizon;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label26;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenColumnsInLabel;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenRowsInLabel;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label51;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenScalingPercentVert;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit txtZenScalingPercentHor;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.CheckBox chkZenFitTo1PageWide;
        private System.Windows.Forms.CheckBox chkZenScalingBoth;
        private System.Windows.Forms.CheckBox chkZenScalingBarcode;
        private System.Windows.Forms.CheckBox chkZenScalingFonts;
    }
}
