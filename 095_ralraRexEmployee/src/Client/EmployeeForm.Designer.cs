namespace ralraRex.Employee.Client
{
	partial class EmployeeForm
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeForm));
			this.label1 = new System.Windows.Forms.Label();
			this.tbCode1C = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbTabNum = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbLastName = new System.Windows.Forms.TextBox();
			this.tbFirstName = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.tbMidlleName = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.dtpBirthdate = new ralraRex.MetaData.Controls.DateControl();
			this.cbSex = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tecJobs = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbAddJob = new System.Windows.Forms.ToolStripButton();
			this.tsbEditJob = new System.Windows.Forms.ToolStripButton();
			this.tsbDelJob = new System.Windows.Forms.ToolStripButton();
			this.tsbMakeJobDefault = new System.Windows.Forms.ToolStripButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tecDocs = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.tsbAddDoc = new System.Windows.Forms.ToolStripButton();
			this.tsbEditDoc = new System.Windows.Forms.ToolStripButton();
			this.tsbDelDoc = new System.Windows.Forms.ToolStripButton();
			this.tsbMakeDocDefault = new System.Windows.Forms.ToolStripButton();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tpCommon = new System.Windows.Forms.TabPage();
			this.tbAdresReg = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.tbAdres = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.tbSNILS = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbINN = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tpJobs = new System.Windows.Forms.TabPage();
			this.employeeJob = new ucEmployeeJob();
			this.tpDocs = new System.Windows.Forms.TabPage();
			this.employeeDoc = new ucEmployeeDoc();
			this.tpAdd = new System.Windows.Forms.TabPage();
			this.tbComment = new System.Windows.Forms.TextBox();
			this.bdscUser = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.label19 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.pBottom.SuspendLayout();
			this.panel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tpCommon.SuspendLayout();
			this.tpJobs.SuspendLayout();
			this.tpDocs.SuspendLayout();
			this.tpAdd.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point(314, 3);
			// 
			// bCancel
			// 
			this.bCancel.Location = new System.Drawing.Point(389, 3);
			// 
			// bSave
			// 
			this.bSave.Location = new System.Drawing.Point(239, 3);
			// 
			// pBottom
			// 
			this.pBottom.Location = new System.Drawing.Point(0, 351);
			this.pBottom.Size = new System.Drawing.Size(467, 29);
			this.pBottom.TabIndex = 2;
			// 
			// bPrev
			// 
			this.bPrev.Location = new System.Drawing.Point(71, 3);
			// 
			// bNext
			// 
			this.bNext.Location = new System.Drawing.Point(155, 3);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(203, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Код 1С:";
			// 
			// tbCode1C
			// 
			this.tbCode1C.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbCode1C.Location = new System.Drawing.Point(253, 12);
			this.tbCode1C.Name = "tbCode1C";
			this.tbCode1C.Size = new System.Drawing.Size(72, 20);
			this.tbCode1C.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(332, 15);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(46, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Таб. №:";
			// 
			// tbTabNum
			// 
			this.tbTabNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTabNum.Location = new System.Drawing.Point(384, 12);
			this.tbTabNum.Name = "tbTabNum";
			this.tbTabNum.Size = new System.Drawing.Size(71, 20);
			this.tbTabNum.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(21, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(59, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Фамилия:";
			// 
			// tbLastName
			// 
			this.tbLastName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLastName.Location = new System.Drawing.Point(86, 6);
			this.tbLastName.Name = "tbLastName";
			this.tbLastName.Size = new System.Drawing.Size(361, 20);
			this.tbLastName.TabIndex = 1;
			this.tbLastName.Text = "Петров";
			// 
			// tbFirstName
			// 
			this.tbFirstName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFirstName.Location = new System.Drawing.Point(86, 32);
			this.tbFirstName.Name = "tbFirstName";
			this.tbFirstName.Size = new System.Drawing.Size(361, 20);
			this.tbFirstName.TabIndex = 3;
			this.tbFirstName.Text = "Иван";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(48, 35);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(32, 13);
			this.label14.TabIndex = 2;
			this.label14.Text = "Имя:";
			// 
			// tbMidlleName
			// 
			this.tbMidlleName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbMidlleName.Location = new System.Drawing.Point(86, 58);
			this.tbMidlleName.Name = "tbMidlleName";
			this.tbMidlleName.Size = new System.Drawing.Size(361, 20);
			this.tbMidlleName.TabIndex = 5;
			this.tbMidlleName.Text = "Иванович";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(23, 61);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(57, 13);
			this.label13.TabIndex = 4;
			this.label13.Text = "Отчество:";
			// 
			// label15
			// 
			this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(251, 87);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(89, 13);
			this.label15.TabIndex = 8;
			this.label15.Text = "Дата рождения:";
			// 
			// dtpBirthdate
			// 
			this.dtpBirthdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dtpBirthdate.Checked = true;
			this.dtpBirthdate.DefaultDay = 5;
			this.dtpBirthdate.DefaultMonth = 2;
			this.dtpBirthdate.DefaultYear = 2009;
			this.dtpBirthdate.ErrorColor = System.Drawing.Color.Red;
			this.dtpBirthdate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
			this.dtpBirthdate.Location = new System.Drawing.Point(346, 84);
			this.dtpBirthdate.Mask = "00/00/0000";
			this.dtpBirthdate.MaxDate = new System.DateTime(0L);
			this.dtpBirthdate.MinDate = new System.DateTime(0L);
			this.dtpBirthdate.Name = "dtpBirthdate";
			this.dtpBirthdate.NormalColor = System.Drawing.SystemColors.Window;
			this.dtpBirthdate.Size = new System.Drawing.Size(101, 20);
			this.dtpBirthdate.TabIndex = 9;
			this.dtpBirthdate.Text = "05022009";
			this.dtpBirthdate.Value = new System.DateTime(2009, 2, 5, 17, 58, 40, 765);
			// 
			// cbSex
			// 
			this.cbSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSex.FormattingEnabled = true;
			this.cbSex.Location = new System.Drawing.Point(86, 84);
			this.cbSex.Name = "cbSex";
			this.cbSex.Size = new System.Drawing.Size(93, 21);
			this.cbSex.TabIndex = 7;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(50, 87);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(30, 13);
			this.label17.TabIndex = 6;
			this.label17.Text = "Пол:";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(6, 113);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(80, 26);
			this.label18.TabIndex = 2;
			this.label18.Text = "Пользователь\r\nF3 TAIL:";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tecJobs);
			this.panel1.Controls.Add(this.toolStrip1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 59);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(453, 225);
			this.panel1.TabIndex = 11;
			// 
			// tecJobs
			// 
			this.tecJobs.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecJobs.DataSource = null;
			this.tecJobs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecJobs.Location = new System.Drawing.Point(0, 25);
			this.tecJobs.Mnemocode = "EMPLOYEE_JOB";
			this.tecJobs.Name = "tecJobs";
			this.tecJobs.ObjectList = null;
			this.tecJobs.SearchingEnabled = true;
			this.tecJobs.Size = new System.Drawing.Size(453, 200);
			this.tecJobs.TabIndex = 1;
			this.tecJobs.Load += new System.EventHandler(this.tecJobs_Load);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddJob,
            this.tsbEditJob,
            this.tsbDelJob,
            this.tsbMakeJobDefault});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(453, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsbAddJob
			// 
			this.tsbAddJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbAddJob.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddJob.Image")));
			this.tsbAddJob.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddJob.Name = "tsbAddJob";
			this.tsbAddJob.Size = new System.Drawing.Size(63, 22);
			this.tsbAddJob.Text = "Добавить";
			this.tsbAddJob.Click += new System.EventHandler(this.tsbAddJob_Click);
			// 
			// tsbEditJob
			// 
			this.tsbEditJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbEditJob.Image = ((System.Drawing.Image)(resources.GetObject("tsbEditJob.Image")));
			this.tsbEditJob.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbEditJob.Name = "tsbEditJob";
			this.tsbEditJob.Size = new System.Drawing.Size(65, 22);
			this.tsbEditJob.Text = "Изменить";
			this.tsbEditJob.Click += new System.EventHandler(this.tsbEditJob_Click);
			// 
			// tsbDelJob
			// 
			this.tsbDelJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbDelJob.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelJob.Image")));
			this.tsbDelJob.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelJob.Name = "tsbDelJob";
			this.tsbDelJob.Size = new System.Drawing.Size(55, 22);
			this.tsbDelJob.Text = "Удалить";
			this.tsbDelJob.Click += new System.EventHandler(this.tsbDelJob_Click);
			// 
			// tsbMakeJobDefault
			// 
			this.tsbMakeJobDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbMakeJobDefault.Image = ((System.Drawing.Image)(resources.GetObject("tsbMakeJobDefault.Image")));
			this.tsbMakeJobDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbMakeJobDefault.Name = "tsbMakeJobDefault";
			this.tsbMakeJobDefault.Size = new System.Drawing.Size(112, 22);
			this.tsbMakeJobDefault.Text = "Сделать основной";
			this.tsbMakeJobDefault.Click += new System.EventHandler(this.tsbMakeJobDefault_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tecDocs);
			this.panel2.Controls.Add(this.toolStrip2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(3, 82);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(453, 202);
			this.panel2.TabIndex = 11;
			// 
			// tecDocs
			// 
			this.tecDocs.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecDocs.DataSource = null;
			this.tecDocs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecDocs.Location = new System.Drawing.Point(0, 25);
			this.tecDocs.Mnemocode = "IDENTITY_DOC";
			this.tecDocs.Name = "tecDocs";
			this.tecDocs.ObjectList = null;
			this.tecDocs.SearchingEnabled = true;
			this.tecDocs.Size = new System.Drawing.Size(453, 177);
			this.tecDocs.TabIndex = 1;
			this.tecDocs.Load += new System.EventHandler(this.tecDocs_Load);
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddDoc,
            this.tsbEditDoc,
            this.tsbDelDoc,
            this.tsbMakeDocDefault});
			this.toolStrip2.Location = new System.Drawing.Point(0, 0);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(453, 25);
			this.toolStrip2.TabIndex = 0;
			this.toolStrip2.Text = "toolStrip1";
			// 
			// tsbAddDoc
			// 
			this.tsbAddDoc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbAddDoc.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddDoc.Image")));
			this.tsbAddDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddDoc.Name = "tsbAddDoc";
			this.tsbAddDoc.Size = new System.Drawing.Size(63, 22);
			this.tsbAddDoc.Text = "Добавить";
			this.tsbAddDoc.Click += new System.EventHandler(this.tsbAddDoc_Click);
			// 
			// tsbEditDoc
			// 
			this.tsbEditDoc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbEditDoc.Image = ((System.Drawing.Image)(resources.GetObject("tsbEditDoc.Image")));
			this.tsbEditDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbEditDoc.Name = "tsbEditDoc";
			this.tsbEditDoc.Size = new System.Drawing.Size(65, 22);
			this.tsbEditDoc.Text = "Изменить";
			this.tsbEditDoc.Click += new System.EventHandler(this.tsbEditDoc_Click);
			// 
			// tsbDelDoc
			// 
			this.tsbDelDoc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbDelDoc.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelDoc.Image")));
			this.tsbDelDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelDoc.Name = "tsbDelDoc";
			this.tsbDelDoc.Size = new System.Drawing.Size(55, 22);
			this.tsbDelDoc.Text = "Удалить";
			this.tsbDelDoc.Click += new System.EventHandler(this.tsbDelDoc_Click);
			// 
			// tsbMakeDocDefault
			// 
			this.tsbMakeDocDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbMakeDocDefault.Image = ((System.Drawing.Image)(resources.GetObject("tsbMakeDocDefault.Image")));
			this.tsbMakeDocDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbMakeDocDefault.Name = "tsbMakeDocDefault";
			this.tsbMakeDocDefault.Size = new System.Drawing.Size(116, 22);
			this.tsbMakeDocDefault.Text = "Сделать основным";
			this.tsbMakeDocDefault.Click += new System.EventHandler(this.tsbMakeDocDefault_Click);
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tpCommon);
			this.tabControl2.Controls.Add(this.tpJobs);
			this.tabControl2.Controls.Add(this.tpDocs);
			this.tabControl2.Controls.Add(this.tpAdd);
			this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl2.Location = new System.Drawing.Point(0, 38);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(467, 313);
			this.tabControl2.TabIndex = 1;
			// 
			// tpCommon
			// 
			this.tpCommon.Controls.Add(this.tbAdresReg);
			this.tpCommon.Controls.Add(this.label10);
			this.tpCommon.Controls.Add(this.tbAdres);
			this.tpCommon.Controls.Add(this.label11);
			this.tpCommon.Controls.Add(this.tbSNILS);
			this.tpCommon.Controls.Add(this.label9);
			this.tpCommon.Controls.Add(this.tbINN);
			this.tpCommon.Controls.Add(this.label8);
			this.tpCommon.Controls.Add(this.tbLastName);
			this.tpCommon.Controls.Add(this.tbFirstName);
			this.tpCommon.Controls.Add(this.dtpBirthdate);
			this.tpCommon.Controls.Add(this.label17);
			this.tpCommon.Controls.Add(this.label3);
			this.tpCommon.Controls.Add(this.label15);
			this.tpCommon.Controls.Add(this.tbMidlleName);
			this.tpCommon.Controls.Add(this.label13);
			this.tpCommon.Controls.Add(this.label14);
			this.tpCommon.Controls.Add(this.cbSex);
			this.tpCommon.Location = new System.Drawing.Point(4, 22);
			this.tpCommon.Name = "tpCommon";
			this.tpCommon.Padding = new System.Windows.Forms.Padding(3);
			this.tpCommon.Size = new System.Drawing.Size(459, 287);
			this.tpCommon.TabIndex = 0;
			this.tpCommon.Text = "Личные данные";
			this.tpCommon.UseVisualStyleBackColor = true;
			// 
			// tbAdresReg
			// 
			this.tbAdresReg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAdresReg.Location = new System.Drawing.Point(86, 224);
			this.tbAdresReg.Multiline = true;
			this.tbAdresReg.Name = "tbAdresReg";
			this.tbAdresReg.Size = new System.Drawing.Size(361, 55);
			this.tbAdresReg.TabIndex = 17;
			this.tbAdresReg.Text = "г. Примерный, ул. Тестовая д. 1 кв. 1";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(22, 166);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(58, 26);
			this.label10.TabIndex = 14;
			this.label10.Text = "Адрес\r\nпрописки:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbAdres
			// 
			this.tbAdres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAdres.Location = new System.Drawing.Point(86, 163);
			this.tbAdres.Multiline = true;
			this.tbAdres.Name = "tbAdres";
			this.tbAdres.Size = new System.Drawing.Size(361, 55);
			this.tbAdres.TabIndex = 15;
			this.tbAdres.Text = "г. Примерный, ул. Тестовая д. 1 кв. 1";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 227);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(74, 26);
			this.label11.TabIndex = 16;
			this.label11.Text = "Адрес\r\nрегистрации:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tbSNILS
			// 
			this.tbSNILS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSNILS.Location = new System.Drawing.Point(86, 137);
			this.tbSNILS.Name = "tbSNILS";
			this.tbSNILS.Size = new System.Drawing.Size(361, 20);
			this.tbSNILS.TabIndex = 13;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(32, 140);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(48, 13);
			this.label9.TabIndex = 12;
			this.label9.Text = "СНИЛС:";
			// 
			// tbINN
			// 
			this.tbINN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbINN.Location = new System.Drawing.Point(86, 111);
			this.tbINN.Name = "tbINN";
			this.tbINN.Size = new System.Drawing.Size(361, 20);
			this.tbINN.TabIndex = 11;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(46, 114);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(34, 13);
			this.label8.TabIndex = 10;
			this.label8.Text = "ИНН:";
			// 
			// tpJobs
			// 
			this.tpJobs.Controls.Add(this.panel1);
			this.tpJobs.Controls.Add(this.employeeJob);
			this.tpJobs.Location = new System.Drawing.Point(4, 22);
			this.tpJobs.Name = "tpJobs";
			this.tpJobs.Padding = new System.Windows.Forms.Padding(3);
			this.tpJobs.Size = new System.Drawing.Size(459, 287);
			this.tpJobs.TabIndex = 1;
			this.tpJobs.Text = "Работа";
			this.tpJobs.UseVisualStyleBackColor = true;
			// 
			// employeeJob
			// 
			this.employeeJob.Dock = System.Windows.Forms.DockStyle.Top;
			this.employeeJob.Location = new System.Drawing.Point(3, 3);
			this.employeeJob.MinimumSize = new System.Drawing.Size(369, 56);
			this.employeeJob.Name = "employeeJob";
			this.employeeJob.Size = new System.Drawing.Size(453, 56);
			this.employeeJob.TabIndex = 0;
			this.employeeJob.Editing += new CancelEditEventHandler(this.employeeJob_Editing);
			// 
			// tpDocs
			// 
			this.tpDocs.Controls.Add(this.panel2);
			this.tpDocs.Controls.Add(this.employeeDoc);
			this.tpDocs.Location = new System.Drawing.Point(4, 22);
			this.tpDocs.Name = "tpDocs";
			this.tpDocs.Padding = new System.Windows.Forms.Padding(3);
			this.tpDocs.Size = new System.Drawing.Size(459, 287);
			this.tpDocs.TabIndex = 2;
			this.tpDocs.Text = "Документы";
			this.tpDocs.UseVisualStyleBackColor = true;
			// 
			// employeeDoc
			// 
			this.employeeDoc.Dock = System.Windows.Forms.DockStyle.Top;
			this.employeeDoc.Location = new System.Drawing.Point(3, 3);
			this.employeeDoc.MinimumSize = new System.Drawing.Size(388, 79);
			this.employeeDoc.Name = "employeeDoc";
			this.employeeDoc.Size = new System.Drawing.Size(453, 79);
			this.employeeDoc.TabIndex = 0;
			this.employeeDoc.Editing += new CancelEditEventHandler(this.employeeDoc_Editing);
			// 
			// tpAdd
			// 
			this.tpAdd.Controls.Add(this.tbComment);
			this.tpAdd.Controls.Add(this.bdscUser);
			this.tpAdd.Controls.Add(this.label19);
			this.tpAdd.Controls.Add(this.label18);
			this.tpAdd.Location = new System.Drawing.Point(4, 22);
			this.tpAdd.Name = "tpAdd";
			this.tpAdd.Padding = new System.Windows.Forms.Padding(3);
			this.tpAdd.Size = new System.Drawing.Size(459, 287);
			this.tpAdd.TabIndex = 3;
			this.tpAdd.Text = "Дополнительно";
			this.tpAdd.UseVisualStyleBackColor = true;
			// 
			// tbComment
			// 
			this.tbComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbComment.Location = new System.Drawing.Point(93, 6);
			this.tbComment.Multiline = true;
			this.tbComment.Name = "tbComment";
			this.tbComment.Size = new System.Drawing.Size(358, 105);
			this.tbComment.TabIndex = 1;
			this.tbComment.Text = "г. Примерный, ул. Тестовая \r\nд. 1 кв. 1";
			// 
			// bdscUser
			// 
			this.bdscUser.ClearTextOnValidatingIfValueIsEmpty = true;
			this.bdscUser.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Default;
			this.bdscUser.FocusAfterSelectEntity = true;
			this.bdscUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.bdscUser.Location = new System.Drawing.Point(93, 119);
			this.bdscUser.Name = "bdscUser";
			this.bdscUser.PluginMnemocode = "USERS";
			this.bdscUser.SelectNextControlAfterSelectEntity = false;
			this.bdscUser.Size = new System.Drawing.Size(358, 20);
			this.bdscUser.TabIndex = 3;
			this.bdscUser.UseEnterToOpenPlugin = true;
			this.bdscUser.UseSpaceToOpenPlugin = true;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(7, 9);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(80, 13);
			this.label19.TabIndex = 0;
			this.label19.Text = "Комментарий:";
			this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tbTabNum);
			this.panel3.Controls.Add(this.tbCode1C);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(467, 38);
			this.panel3.TabIndex = 0;
			// 
			// EmployeeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(467, 380);
			this.Controls.Add(this.tabControl2);
			this.Controls.Add(this.panel3);
			this.MinimumSize = new System.Drawing.Size(475, 414);
			this.Name = "EmployeeForm";
			this.Text = "EmployeeForm";
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.pBottom, 0);
			this.Controls.SetChildIndex(this.tabControl2, 0);
			this.pBottom.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.tabControl2.ResumeLayout(false);
			this.tpCommon.ResumeLayout(false);
			this.tpCommon.PerformLayout();
			this.tpJobs.ResumeLayout(false);
			this.tpDocs.ResumeLayout(false);
			this.tpAdd.ResumeLayout(false);
			this.tpAdd.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbCode1C;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbTabNum;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbLastName;
		private System.Windows.Forms.TextBox tbFirstName;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox tbMidlleName;
		private System.Windows.Forms.Label label13;
		private ralraRex.MetaData.Controls.DateControl dtpBirthdate;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.ComboBox cbSex;
		private System.Windows.Forms.Label label18;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecJobs;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbAddJob;
		private System.Windows.Forms.ToolStripButton tsbEditJob;
		private System.Windows.Forms.ToolStripButton tsbDelJob;
		private System.Windows.Forms.ToolStripButton tsbMakeJobDefault;
		private System.Windows.Forms.Panel panel2;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecDocs;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton tsbAddDoc;
		private System.Windows.Forms.ToolStripButton tsbEditDoc;
		private System.Windows.Forms.ToolStripButton tsbDelDoc;
		private System.Windows.Forms.ToolStripButton tsbMakeDocDefault;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.TabPage tpCommon;
		private System.Windows.Forms.TabPage tpJobs;
		private System.Windows.Forms.TabPage tpDocs;
		private System.Windows.Forms.TabPage tpAdd;
		private System.Windows.Forms.TextBox tbINN;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox tbComment;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TextBox tbSNILS;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbAdresReg;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox tbAdres;
		private System.Windows.Forms.Label label11;
		private ucEmployeeJob employeeJob;
		private ucEmployeeDoc employeeDoc;
		private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl bdscUser;


	}
}
