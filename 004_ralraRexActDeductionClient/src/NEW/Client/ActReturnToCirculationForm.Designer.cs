namespace ralraRex.ActDeduction.Client.NEW.Client
{
    partial class ActReturnToCirculationForm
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
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpDoc = new System.Windows.Forms.TabPage();
            this.panelStore = new System.Windows.Forms.Panel();
            this.ucStore = new ralraRex.CommonEx.Controls.StoreContractor();
            this.ucBaseDoc = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControlEx();
            this.beNumber = new System.Windows.Forms.TextBox();
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbCustom = new System.Windows.Forms.TabPage();
            this.teComment = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label9 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ralraRexComboBoxEdit1 = new ralraRex.Controls.NewControls.ralraRexComboBoxEdit(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.ralraRexSelectEdit1 = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.dateControl1 = new ralraRex.MetaData.Controls.DateControl();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ralraRexTextEdit1 = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbDel = new System.Windows.Forms.ToolStripButton();
            this.panelSum = new System.Windows.Forms.Panel();
            this.neSumSalVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSumSal = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.neSumSup = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.ralraRexLabel5 = new System.Windows.Forms.Label();
            this.labelVat = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.ralraRexLabel8 = new System.Windows.Forms.Label();
            this.tbRetailVats = new System.Windows.Forms.TextBox();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.bActions = new System.Windows.Forms.Button();
            this.pBottom.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpDoc.SuspendLayout();
            this.panelStore.SuspendLayout();
            this.tbCustom.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelSum.SuspendLayout();
            this.SuspendLayout();

            this.bOK.Location = new System.Drawing.Point(777, 5);
            this.bOK.Margin = new System.Windows.Forms.Padding(5);
            this.bOK.Size = new System.Drawing.Size(100, 26);

            this.bCancel.Location = new System.Drawing.Point(877, 5);
            this.bCancel.Margin = new System.Windows.Forms.Padding(5);
            this.bCancel.Size = new System.Drawing.Size(100, 26);

            this.bSave.Location = new System.Drawing.Point(677, 5);
            this.bSave.Margin = new System.Windows.Forms.Padding(5);
            this.bSave.Size = new System.Drawing.Size(100, 26);

            this.pBottom.Controls.Add(this.bActions);
            this.pBottom.Location = new System.Drawing.Point(0, 393);
            this.pBottom.Margin = new System.Windows.Forms.Padding(5);
            this.pBottom.Padding = new System.Windows.Forms.Padding(5);
            this.pBottom.Size = new System.Drawing.Size(982, 36);
            this.pBottom.Controls.SetChildIndex(this.bCancel, 0);
            this.pBottom.Controls.SetChildIndex(this.bOK, 0);
            this.pBottom.Controls.SetChildIndex(this.bSave, 0);
            this.pBottom.Controls.SetChildIndex(this.bNext, 0);
            this.pBottom.Controls.SetChildIndex(this.bPrev, 0);
            this.pBottom.Controls.SetChildIndex(this.bActions, 0);

            this.bPrev.Location = new System.Drawing.Point(453, 5);
            this.bPrev.Margin = new System.Windows.Forms.Padding(5);
            this.bPrev.Size = new System.Drawing.Size(112, 26);

            this.bNext.Location = new System.Drawing.Point(565, 5);
            this.bNext.Margin = new System.Windows.Forms.Padding(5);
            this.bNext.Size = new System.Drawing.Size(112, 26);

            this.tcMain.Controls.Add(this.tpDoc);
            this.tcMain.Controls.Add(this.tbCustom);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Margin = new System.Windows.Forms.Padding(4);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(982, 150);
            this.tcMain.TabIndex = 1;
            this.tcMain.TabStop = false;

            this.tpDoc.Controls.Add(this.panelStore);
            this.tpDoc.Controls.Add(this.ucBaseDoc);
            this.tpDoc.Controls.Add(this.beNumber);
            this.tpDoc.Controls.Add(this.dtpDate);
            this.tpDoc.Controls.Add(this.label1);
            this.tpDoc.Controls.Add(this.label4);
            this.tpDoc.Controls.Add(this.label3);
            this.tpDoc.Controls.Add(this.label2);
            this.tpDoc.Location = new System.Drawing.Point(4, 25);
            this.tpDoc.Margin = new System.Windows.Forms.Padding(4);
            this.tpDoc.Name = "tpDoc";
            this.tpDoc.Padding = new System.Windows.Forms.Padding(4);
            this.tpDoc.Size = new System.Drawing.Size(974, 121);
            this.tpDoc.TabIndex = 0;
            this.tpDoc.Text = "Документ";
            this.tpDoc.UseVisualStyleBackColor = true;

            this.panelStore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelStore.Controls.Add(this.ucStore);
            this.panelStore.Location = new System.Drawing.Point(19, 7);
            this.panelStore.Margin = new System.Windows.Forms.Padding(0);
            this.panelStore.Name = "panelStore";
            this.panelStore.Size = new System.Drawing.Size(720, 65);
            this.panelStore.TabIndex = 15;

            this.ucStore.ClosePlugin = false;
            this.ucStore.ContractorId = null;
            this.ucStore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucStore.DocumentTypeId = 20;
            this.ucStore.Location = new System.Drawing.Point(0, 0);
            this.ucStore.Margin = new System.Windows.Forms.Padding(0);
            this.ucStore.Name = "ucStore";
            this.ucStore.NotContractorId = null;
            this.ucStore.Size = new System.Drawing.Size(720, 65);
            this.ucStore.StoreTypeCheckMode = 1;
            this.ucStore.TabIndex = 0;
            this.ucStore.TabStop = false;
            this.ucStore.UsingOnlyMyStores = false;

            this.ucBaseDoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucBaseDoc.BackColor = System.Drawing.SystemColors.Window;
            this.ucBaseDoc.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucBaseDoc.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ucBaseDoc.FocusAfterSelectEntity = true;
            this.ucBaseDoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucBaseDoc.Location = new System.Drawing.Point(84, 78);
            this.ucBaseDoc.Margin = new System.Windows.Forms.Padding(4);
            this.ucBaseDoc.Name = "ucBaseDoc";
            this.ucBaseDoc.PluginMnemocode = null;
            this.ucBaseDoc.SelectNextControlAfterSelectEntity = false;
            this.ucBaseDoc.Size = new System.Drawing.Size(875, 23);
            this.ucBaseDoc.TabIndex = 14;
            this.ucBaseDoc.UseEnterToOpenPlugin = true;
            this.ucBaseDoc.UseSpaceToOpenPlugin = true;
            this.ucBaseDoc.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.ucBaseDoc_BeforePluginShow);
            this.ucBaseDoc.ValueChanged += new System.EventHandler(this.ucBaseDoc_ValueChanged);

            this.beNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.beNumber.BackColor = System.Drawing.SystemColors.Window;
            this.beNumber.Location = new System.Drawing.Point(810, 6);
            this.beNumber.Margin = new System.Windows.Forms.Padding(4);
            this.beNumber.Name = "beNumber";
            this.beNumber.ReadOnly = true;
            this.beNumber.Size = new System.Drawing.Size(150, 22);
            this.beNumber.TabIndex = 12;

            this.dtpDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 2;
            this.dtpDate.DefaultMonth = 7;
            this.dtpDate.DefaultYear = 2008;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(810, 36);
            this.dtpDate.Margin = new System.Windows.Forms.Padding(4);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(150, 22);
            this.dtpDate.TabIndex = 5;
            this.dtpDate.Text = "24112006";
            this.dtpDate.Value = new System.DateTime(2006, 11, 24, 0, 0, 0, 0);
            this.dtpDate.ValueChanged += new System.EventHandler(this.dtpDate_ValueChanged);

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-348, 114);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 17);
            this.label1.TabIndex = 7;
            this.label1.Text = "Причина списания:";

            this.label4.Location = new System.Drawing.Point(2, 70);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 35);
            this.label4.TabIndex = 8;
            this.label4.Text = "Документ основание:";

            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(750, 10);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 17);
            this.label3.TabIndex = 2;
            this.label3.Text = "Номер:";

            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(750, 40);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 17);
            this.label2.TabIndex = 4;
            this.label2.Text = "Дата:";

            this.tbCustom.Controls.Add(this.teComment);
            this.tbCustom.Controls.Add(this.label9);
            this.tbCustom.Location = new System.Drawing.Point(4, 25);
            this.tbCustom.Margin = new System.Windows.Forms.Padding(4);
            this.tbCustom.Name = "tbCustom";
            this.tbCustom.Padding = new System.Windows.Forms.Padding(4);
            this.tbCustom.Size = new System.Drawing.Size(974, 121);
            this.tbCustom.TabIndex = 1;
            this.tbCustom.Text = "Примечание";
            this.tbCustom.UseVisualStyleBackColor = true;

            this.teComment.BackColor = System.Drawing.Color.Yellow;
            this.teComment.DataMember = null;
            this.teComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.teComment.EnterMoveNextControl = true;
            this.teComment.Location = new System.Drawing.Point(4, 21);
            this.teComment.Margin = new System.Windows.Forms.Padding(4);
            this.teComment.Multiline = true;
            this.teComment.Name = "teComment";
            this.teComment.NumericOnly = false;
            this.teComment.Size = new System.Drawing.Size(966, 96);
            this.teComment.TabIndex = 29;
            this.teComment.Value = "";

            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Top;
            this.label9.Location = new System.Drawing.Point(4, 4);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(102, 17);
            this.label9.TabIndex = 30;
            this.label9.Text = "Комментарий:";

            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.ralraRexComboBoxEdit1);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.ralraRexSelectEdit1);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.dateControl1);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(736, 112);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Документ";
            this.tabPage1.UseVisualStyleBackColor = true;

            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Location = new System.Drawing.Point(437, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(151, 22);
            this.textBox1.TabIndex = 12;

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(434, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(136, 17);
            this.label6.TabIndex = 10;
            this.label6.Text = "Причина списания:";

            this.ralraRexComboBoxEdit1.DataMember = null;
            this.ralraRexComboBoxEdit1.DataMemberId = null;
            this.ralraRexComboBoxEdit1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ralraRexComboBoxEdit1.FormattingEnabled = true;
            this.ralraRexComboBoxEdit1.Location = new System.Drawing.Point(549, 85);
            this.ralraRexComboBoxEdit1.Name = "ralraRexComboBoxEdit1";
            this.ralraRexComboBoxEdit1.Size = new System.Drawing.Size(179, 25);
            this.ralraRexComboBoxEdit1.TabIndex = 11;
            this.ralraRexComboBoxEdit1.TabStop = false;
            this.ralraRexComboBoxEdit1.ValueRequired = false;

            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(151, 17);
            this.label7.TabIndex = 8;
            this.label7.Text = "Документ основание:";

            this.ralraRexSelectEdit1.BackColor = System.Drawing.SystemColors.Window;
            this.ralraRexSelectEdit1.CloseButtonShortcut = System.Windows.Forms.Keys.None;
            this.ralraRexSelectEdit1.DataMember = null;
            this.ralraRexSelectEdit1.DataMemberId = null;
            this.ralraRexSelectEdit1.EnterMoveNextControl = false;
            this.ralraRexSelectEdit1.Location = new System.Drawing.Point(130, 59);
            this.ralraRexSelectEdit1.Name = "ralraRexSelectEdit1";
            this.ralraRexSelectEdit1.NumericOnly = false;
            this.ralraRexSelectEdit1.ReadOnly = true;
            this.ralraRexSelectEdit1.SelectButtonShortcut = System.Windows.Forms.Keys.None;
            this.ralraRexSelectEdit1.Size = new System.Drawing.Size(598, 22);
            this.ralraRexSelectEdit1.TabIndex = 9;
            this.ralraRexSelectEdit1.TabStop = false;
            this.ralraRexSelectEdit1.Value = "";
            this.ralraRexSelectEdit1.ValueId = ((long)(0));

            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(393, 8);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 17);
            this.label8.TabIndex = 2;
            this.label8.Text = "Номер:";

            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(594, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(46, 17);
            this.label10.TabIndex = 4;
            this.label10.Text = "Дата:";

            this.dateControl1.Checked = true;
            this.dateControl1.DefaultDay = 2;
            this.dateControl1.DefaultMonth = 7;
            this.dateControl1.DefaultYear = 2008;
            this.dateControl1.ErrorColor = System.Drawing.Color.Red;
            this.dateControl1.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dateControl1.Location = new System.Drawing.Point(636, 5);
            this.dateControl1.Mask = "00/00/0000";
            this.dateControl1.MaxDate = new System.DateTime(((long)(0)));
            this.dateControl1.MinDate = new System.DateTime(((long)(0)));
            this.dateControl1.Name = "dateControl1";
            this.dateControl1.NormalColor = System.Drawing.SystemColors.Window;
            this.dateControl1.Size = new System.Drawing.Size(92, 22);
            this.dateControl1.TabIndex = 5;
            this.dateControl1.Text = "24112006";
            this.dateControl1.Value = new System.DateTime(2006, 11, 24, 0, 0, 0, 0);

            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(-261, 93);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(136, 17);
            this.label11.TabIndex = 7;
            this.label11.Text = "Причина списания:";

            this.tabPage2.Controls.Add(this.ralraRexTextEdit1);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(736, 112);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Примечание";
            this.tabPage2.UseVisualStyleBackColor = true;

            this.ralraRexTextEdit1.BackColor = System.Drawing.Color.Yellow;
            this.ralraRexTextEdit1.DataMember = null;
            this.ralraRexTextEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexTextEdit1.EnterMoveNextControl = true;
            this.ralraRexTextEdit1.Location = new System.Drawing.Point(3, 20);
            this.ralraRexTextEdit1.Multiline = true;
            this.ralraRexTextEdit1.Name = "ralraRexTextEdit1";
            this.ralraRexTextEdit1.NumericOnly = false;
            this.ralraRexTextEdit1.Size = new System.Drawing.Size(730, 89);
            this.ralraRexTextEdit1.TabIndex = 29;
            this.ralraRexTextEdit1.Value = "";

            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Top;
            this.label12.Location = new System.Drawing.Point(3, 3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(102, 17);
            this.label12.TabIndex = 30;
            this.label12.Text = "Комментарий:";

            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.DoNotUseCustomRowHeader = false;
            this.tecItems.Location = new System.Drawing.Point(0, 209);
            this.tecItems.Margin = new System.Windows.Forms.Padding(5);
            this.tecItems.Mnemocode = "ACT_RETURN_TO_CIRCULATION_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(982, 184);
            this.tecItems.SupportsSorting = true;
            this.tecItems.TabIndex = 3;

            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbDel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 182);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(982, 27);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";

            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = global::ralraRex.ActDeduction.Client.Properties.Resources.Добавить_16x16;
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(24, 24);
            this.tsbAdd.Text = "Добавить";
            this.tsbAdd.Click += new System.EventHandler(this.OnAddItems);

            this.tsbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDel.Image = global::ralraRex.ActDeduction.Client.Properties.Resources.Удалить_16x16;
            this.tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Size = new System.Drawing.Size(24, 24);
            this.tsbDel.Text = "Удалить";
            this.tsbDel.Click += new System.EventHandler(this.OnDelItems);

            this.panelSum.Controls.Add(this.neSumSalVat);
            this.panelSum.Controls.Add(this.neSumSal);
            this.panelSum.Controls.Add(this.neSumSup);
            this.panelSum.Controls.Add(this.ralraRexLabel5);
            this.panelSum.Controls.Add(this.labelVat);
            this.panelSum.Controls.Add(this.labelTotal);
            this.panelSum.Controls.Add(this.ralraRexLabel8);
            this.panelSum.Controls.Add(this.tbRetailVats);
            this.panelSum.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSum.Location = new System.Drawing.Point(0, 429);
            this.panelSum.Margin = new System.Windows.Forms.Padding(4);
            this.panelSum.Name = "panelSum";
            this.panelSum.Size = new System.Drawing.Size(982, 74);
            this.panelSum.TabIndex = 5;

            this.neSumSalVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.neSumSalVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSumSalVat.DecimalPlaces = 2;
            this.neSumSalVat.DecimalSeparator = '.';
            this.neSumSalVat.Location = new System.Drawing.Point(857, 9);
            this.neSumSalVat.Margin = new System.Windows.Forms.Padding(4);
            this.neSumSalVat.MaxLength = 18;
            this.neSumSalVat.Name = "neSumSalVat";
            this.neSumSalVat.Nullable = false;
            this.neSumSalVat.Positive = true;
            this.neSumSalVat.ReadOnly = true;
            this.neSumSalVat.Size = new System.Drawing.Size(118, 22);
            this.neSumSalVat.TabIndex = 20;
            this.neSumSalVat.Text = "0.00";
            this.neSumSalVat.ThousandSeparator = ' ';
            this.neSumSalVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.neSumSalVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});

            this.neSumSal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.neSumSal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSumSal.DecimalPlaces = 2;
            this.neSumSal.DecimalSeparator = '.';
            this.neSumSal.Location = new System.Drawing.Point(541, 7);
            this.neSumSal.Margin = new System.Windows.Forms.Padding(4);
            this.neSumSal.MaxLength = 18;
            this.neSumSal.Name = "neSumSal";
            this.neSumSal.Nullable = false;
            this.neSumSal.Positive = true;
            this.neSumSal.ReadOnly = true;
            this.neSumSal.Size = new System.Drawing.Size(118, 22);
            this.neSumSal.TabIndex = 19;
            this.neSumSal.Text = "0.00";
            this.neSumSal.ThousandSeparator = ' ';
            this.neSumSal.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.neSumSal.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});

            this.neSumSup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.neSumSup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSumSup.DecimalPlaces = 2;
            this.neSumSup.DecimalSeparator = '.';
            this.neSumSup.Location = new System.Drawing.Point(233, 9);
            this.neSumSup.Margin = new System.Windows.Forms.Padding(4);
            this.neSumSup.MaxLength = 18;
            this.neSumSup.Name = "neSumSup";
            this.neSumSup.Nullable = false;
            this.neSumSup.Positive = true;
            this.neSumSup.ReadOnly = true;
            this.neSumSup.Size = new System.Drawing.Size(118, 22);
            this.neSumSup.TabIndex = 18;
            this.neSumSup.Text = "0.00";
            this.neSumSup.ThousandSeparator = ' ';
            this.neSumSup.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.neSumSup.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});

            this.ralraRexLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ralraRexLabel5.Location = new System.Drawing.Point(79, 11);
            this.ralraRexLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(137, 17);
            this.ralraRexLabel5.TabIndex = 10;
            this.ralraRexLabel5.Text = "Сумма поставщика:";

            this.labelVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelVat.AutoSize = true;
            this.labelVat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelVat.Location = new System.Drawing.Point(399, 43);
            this.labelVat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelVat.Name = "labelVat";
            this.labelVat.Size = new System.Drawing.Size(125, 17);
            this.labelVat.TabIndex = 16;
            this.labelVat.Text = "Суммы НДС розн:";

            this.labelTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTotal.AutoSize = true;
            this.labelTotal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelTotal.Location = new System.Drawing.Point(374, 11);
            this.labelTotal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(150, 17);
            this.labelTotal.TabIndex = 12;
            this.labelTotal.Text = "Сумма розн без НДС:";

            this.ralraRexLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ralraRexLabel8.AutoSize = true;
            this.ralraRexLabel8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ralraRexLabel8.Location = new System.Drawing.Point(682, 11);
            this.ralraRexLabel8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ralraRexLabel8.Name = "ralraRexLabel8";
            this.ralraRexLabel8.Size = new System.Drawing.Size(138, 17);
            this.ralraRexLabel8.TabIndex = 14;
            this.ralraRexLabel8.Text = "Сумма розн. с НДС:";

            this.tbRetailVats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRetailVats.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRetailVats.Location = new System.Drawing.Point(541, 41);
            this.tbRetailVats.Margin = new System.Windows.Forms.Padding(4);
            this.tbRetailVats.Name = "tbRetailVats";
            this.tbRetailVats.ReadOnly = true;
            this.tbRetailVats.Size = new System.Drawing.Size(435, 22);
            this.tbRetailVats.TabIndex = 17;
            this.tbRetailVats.TabStop = false;

            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.DocumentId = null;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.IsScanned = false;
            this.searchPanel.KizEnabled = true;
            this.searchPanel.KizPresenter = null;
            this.searchPanel.KizSpecialValidation = false;
            this.searchPanel.Location = new System.Drawing.Point(0, 150);
            this.searchPanel.Margin = new System.Windows.Forms.Padding(5);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 32);
            this.searchPanel.MinimumSize = new System.Drawing.Size(0, 32);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.NoCheckLotRemains = false;
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.Stock;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new System.Drawing.Size(982, 32);
            this.searchPanel.TabIndex = 2;

            this.bActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bActions.Location = new System.Drawing.Point(353, 4);
            this.bActions.Margin = new System.Windows.Forms.Padding(4);
            this.bActions.Name = "bActions";
            this.bActions.Size = new System.Drawing.Size(100, 28);
            this.bActions.TabIndex = 5;
            this.bActions.Text = "Действия";
            this.bActions.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(982, 503);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.panelSum);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.searchPanel);
            this.Controls.Add(this.tcMain);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "ActReturnToCirculationForm";
            this.Text = "ActReturnToCirculationForm";
            this.Load += new System.EventHandler(this.ActReturnToCirculationForm_Load);
            this.Controls.SetChildIndex(this.tcMain, 0);
            this.Controls.SetChildIndex(this.searchPanel, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.panelSum, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.tecItems, 0);
            this.pBottom.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.tpDoc.ResumeLayout(false);
            this.tpDoc.PerformLayout();
            this.panelStore.ResumeLayout(false);
            this.tbCustom.ResumeLayout(false);
            this.tbCustom.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelSum.ResumeLayout(false);
            this.panelSum.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tpDoc;
        private System.Windows.Forms.TextBox beNumber;
        private ralraRex.CommonEx.Controls.StoreContractor ucStore;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private ralraRex.MetaData.Controls.DateControl dtpDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tbCustom;
        private ralraRex.Controls.NewControls.ralraRexTextEdit teComment;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label6;
        private ralraRex.Controls.NewControls.ralraRexComboBoxEdit ralraRexComboBoxEdit1;
        private System.Windows.Forms.Label label7;
        private ralraRex.Controls.NewControls.ralraRexSelectEdit ralraRexSelectEdit1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private ralraRex.MetaData.Controls.DateControl dateControl1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabPage tabPage2;
        private ralraRex.Controls.NewControls.ralraRexTextEdit ralraRexTextEdit1;
        private System.Windows.Forms.Label label12;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel searchPanel;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControlEx ucBaseDoc;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAdd;
        private System.Windows.Forms.ToolStripButton tsbDel;
        private System.Windows.Forms.Panel panelSum;
        private System.Windows.Forms.Label ralraRexLabel5;
        private System.Windows.Forms.Label labelVat;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.Label ralraRexLabel8;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox neSumSalVat;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox neSumSal;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox neSumSup;
        private System.Windows.Forms.TextBox tbRetailVats;
        private System.Windows.Forms.Button bActions;
        private System.Windows.Forms.Panel panelStore;
    }
}
