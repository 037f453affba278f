using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Auction.Client
{
  partial class AuctionForm
  {
    private IContainer components;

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

    private BindingSource bindingSourceAuction;
    private TableEditorControl tecItems;
    private TabControl tcMain;
    private TabPage tpAdditionalInfo;
    private TabPage tpMain;
    private ToolStrip toolStrip1;
    private ToolStripButton tsbAdd;
    private ToolStripButton tsbDel;
    private ToolStripButton tsbEdit;
    private GroupBox groupBox2;
    private TextBox editComment;
    private GroupBox groupBox1;
    private DateControl editNoticeDate;
    private Label label4;
    private TextBox editNoticeNumber;
    private Label label3;
    private TextBox editAuctionName;
    private Label label5;
    private TextBox editAuctionNumber;
    private Label labelNumber;
    private MetaPluginDictionarySelectControl editTaskProgram;
    private Label label10;
    private DateControl editAdmissionDate;
    private Label label2;
    private DateControl editApplicationDate;
    private Label label1;
    private DateControl editAuctionDate;
    private Label ralraRexLabel11;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(AuctionForm));
      tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
      tcMain = new TabControl();
      tpMain = new TabPage();
      editAuctionName = new TextBox();
      bindingSourceAuction = new BindingSource(components);
      label5 = new Label();
      editAuctionNumber = new TextBox();
      labelNumber = new Label();
      editTaskProgram = new MetaPluginDictionarySelectControl();
      label10 = new Label();
      editAdmissionDate = new DateControl();
      label2 = new Label();
      editApplicationDate = new DateControl();
      label1 = new Label();
      editAuctionDate = new DateControl();
      ralraRexLabel11 = new Label();
      tpAdditionalInfo = new TabPage();
      groupBox2 = new GroupBox();
      groupBox1 = new GroupBox();
      editNoticeDate = new DateControl();
      label4 = new Label();
      editNoticeNumber = new TextBox();
      label3 = new Label();
      editComment = new TextBox();
      toolStrip1 = new ToolStrip();
      tsbAdd = new ToolStripButton();
      tsbEdit = new ToolStripButton();
      tsbDel = new ToolStripButton();
      pBottom.SuspendLayout();
      tcMain.SuspendLayout();
      tpMain.SuspendLayout();
      ((ISupportInitialize) (bindingSourceAuction)).BeginInit();
      tpAdditionalInfo.SuspendLayout();
      groupBox2.SuspendLayout();
      groupBox1.SuspendLayout();
      toolStrip1.SuspendLayout();
      SuspendLayout();
      // 
      // bOK
      // 
      bOK.Location = new System.Drawing.Point(521, 3);
      // 
      // bCancel
      // 
      bCancel.Location = new System.Drawing.Point(596, 3);
      // 
      // bSave
      // 
      bSave.Location = new System.Drawing.Point(446, 3);
      // 
      // pBottom
      // 
      pBottom.Location = new System.Drawing.Point(0, 432);
      pBottom.Size = new System.Drawing.Size(674, 29);
      // 
      // bPrev
      // 
      bPrev.Enabled = false;
      bPrev.Location = new System.Drawing.Point(278, 3);
      bPrev.Visible = false;
      // 
      // bNext
      // 
      bNext.Enabled = false;
      bNext.Location = new System.Drawing.Point(362, 3);
      bNext.Visible = false;
      // 
      // tecItems
      // 
      tecItems.DataSource = null;
      tecItems.Dock = DockStyle.Fill;
      tecItems.Location = new System.Drawing.Point(0, 144);
      tecItems.Margin = new Padding(4);
      tecItems.Mnemocode = "AUCTION_SPECIFICATION_ITEM";
      tecItems.Name = "tecItems";
      tecItems.ObjectList = null;
      tecItems.SearchingEnabled = true;
      tecItems.Size = new System.Drawing.Size(674, 317);
      tecItems.TabIndex = 1;
      // 
      // tcMain
      // 
      tcMain.Controls.Add(tpMain);
      tcMain.Controls.Add(tpAdditionalInfo);
      tcMain.Dock = DockStyle.Top;
      tcMain.Location = new System.Drawing.Point(0, 0);
      tcMain.Name = "tcMain";
      tcMain.SelectedIndex = 0;
      tcMain.Size = new System.Drawing.Size(674, 119);
      tcMain.TabIndex = 5;
      // 
      // tpMain
      // 
      tpMain.Controls.Add(editAuctionName);
      tpMain.Controls.Add(label5);
      tpMain.Controls.Add(editAuctionNumber);
      tpMain.Controls.Add(labelNumber);
      tpMain.Controls.Add(editTaskProgram);
      tpMain.Controls.Add(label10);
      tpMain.Controls.Add(editAdmissionDate);
      tpMain.Controls.Add(label2);
      tpMain.Controls.Add(editApplicationDate);
      tpMain.Controls.Add(label1);
      tpMain.Controls.Add(editAuctionDate);
      tpMain.Controls.Add(ralraRexLabel11);
      tpMain.Location = new System.Drawing.Point(4, 22);
      tpMain.Name = "tpMain";
      tpMain.Padding = new Padding(3);
      tpMain.Size = new System.Drawing.Size(666, 93);
      tpMain.TabIndex = 0;
      tpMain.Text = "Документ";
      tpMain.UseVisualStyleBackColor = true;
      // 
      // editAuctionName
      // 
      editAuctionName.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      editAuctionName.BackColor = System.Drawing.SystemColors.Window;
      editAuctionName.DataBindings.Add(new Binding("Text", bindingSourceAuction, "NAME", true));
      editAuctionName.Location = new System.Drawing.Point(333, 10);
      editAuctionName.Name = "editAuctionName";
      editAuctionName.Size = new System.Drawing.Size(319, 20);
      editAuctionName.TabIndex = 49;
      editAuctionName.TabStop = false;
      // 
      // bindingSourceAuction
      // 
      bindingSourceAuction.DataSource = typeof (ralraRex.Auction.BusinessObjects.AUCTION);
      // 
      // label5
      // 
      label5.AutoSize = true;
      label5.Location = new System.Drawing.Point(253, 13);
      label5.Name = "label5";
      label5.Size = new System.Drawing.Size(60, 13);
      label5.TabIndex = 48;
      label5.Text = "Название:";
      label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // editAuctionNumber
      // 
      editAuctionNumber.BackColor = System.Drawing.SystemColors.Window;
      editAuctionNumber.DataBindings.Add(new Binding("Text", bindingSourceAuction, "AUCTION_NUM", true));
      editAuctionNumber.Location = new System.Drawing.Point(136, 10);
      editAuctionNumber.Name = "editAuctionNumber";
      editAuctionNumber.Size = new System.Drawing.Size(111, 20);
      editAuctionNumber.TabIndex = 46;
      editAuctionNumber.TabStop = false;
      // 
      // labelNumber
      // 
      labelNumber.AutoSize = true;
      labelNumber.Location = new System.Drawing.Point(8, 13);
      labelNumber.Name = "labelNumber";
      labelNumber.Size = new System.Drawing.Size(44, 13);
      labelNumber.TabIndex = 47;
      labelNumber.Text = "Номер:";
      labelNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // editTaskProgram
      // 
      editTaskProgram.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      editTaskProgram.ClearTextOnValidatingIfValueIsEmpty = true;
      editTaskProgram.ELikeTextOption = ELikeTextOption.LeftOnly;
      editTaskProgram.FocusAfterSelectEntity = true;
      editTaskProgram.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      editTaskProgram.Location = new System.Drawing.Point(136, 63);
      editTaskProgram.Margin = new Padding(4);
      editTaskProgram.Name = "editTaskProgram";
      editTaskProgram.PluginMnemocode = "TASK_PROGRAM";
      editTaskProgram.SelectNextControlAfterSelectEntity = false;
      editTaskProgram.Size = new System.Drawing.Size(516, 20);
      editTaskProgram.TabIndex = 45;
      editTaskProgram.UseEnterToOpenPlugin = true;
      editTaskProgram.UseSpaceToOpenPlugin = true;
      // 
      // label10
      // 
      label10.AutoSize = true;
      label10.Location = new System.Drawing.Point(8, 66);
      label10.Margin = new Padding(2, 0, 2, 0);
      label10.Name = "label10";
      label10.Size = new System.Drawing.Size(114, 13);
      label10.TabIndex = 44;
      label10.Text = "Целевая программа:";
      // 
      // editAdmissionDate
      // 
      editAdmissionDate.BackColor = System.Drawing.SystemColors.Window;
      editAdmissionDate.Checked = false;
      editAdmissionDate.DataBindings.Add(new Binding("Value", bindingSourceAuction, "ADMISSION_DATE", true));
      editAdmissionDate.DefaultDay = 10;
      editAdmissionDate.DefaultMonth = 1;
      editAdmissionDate.DefaultYear = 2008;
      editAdmissionDate.ErrorColor = System.Drawing.Color.Red;
      editAdmissionDate.InsertKeyMode = InsertKeyMode.Overwrite;
      editAdmissionDate.Location = new System.Drawing.Point(542, 36);
      editAdmissionDate.Mask = "00/00/0000";
      editAdmissionDate.MaxDate = new System.DateTime(((long) (0)));
      editAdmissionDate.MinDate = new System.DateTime(((long) (0)));
      editAdmissionDate.Name = "editAdmissionDate";
      editAdmissionDate.NormalColor = System.Drawing.SystemColors.Window;
      editAdmissionDate.Size = new System.Drawing.Size(110, 20);
      editAdmissionDate.TabIndex = 43;
      editAdmissionDate.Value = new System.DateTime(((long) (0)));
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(454, 39);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(80, 13);
      label2.TabIndex = 42;
      label2.Text = "Дата допуска:";
      label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // editApplicationDate
      // 
      editApplicationDate.BackColor = System.Drawing.SystemColors.Window;
      editApplicationDate.Checked = false;
      editApplicationDate.DataBindings.Add(new Binding("Value", bindingSourceAuction, "APPLICATION_DATE", true));
      editApplicationDate.DefaultDay = 10;
      editApplicationDate.DefaultMonth = 1;
      editApplicationDate.DefaultYear = 2008;
      editApplicationDate.ErrorColor = System.Drawing.Color.Red;
      editApplicationDate.InsertKeyMode = InsertKeyMode.Overwrite;
      editApplicationDate.Location = new System.Drawing.Point(333, 36);
      editApplicationDate.Mask = "00/00/0000";
      editApplicationDate.MaxDate = new System.DateTime(((long) (0)));
      editApplicationDate.MinDate = new System.DateTime(((long) (0)));
      editApplicationDate.Name = "editApplicationDate";
      editApplicationDate.NormalColor = System.Drawing.SystemColors.Window;
      editApplicationDate.Size = new System.Drawing.Size(110, 20);
      editApplicationDate.TabIndex = 41;
      editApplicationDate.Value = new System.DateTime(((long) (0)));
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(253, 39);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(74, 13);
      label1.TabIndex = 40;
      label1.Text = "Дата подачи:";
      label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // editAuctionDate
      // 
      editAuctionDate.BackColor = System.Drawing.SystemColors.Window;
      editAuctionDate.Checked = false;
      editAuctionDate.DataBindings.Add(new Binding("Value", bindingSourceAuction, "AUCTION_DATE", true));
      editAuctionDate.DefaultDay = 10;
      editAuctionDate.DefaultMonth = 1;
      editAuctionDate.DefaultYear = 2008;
      editAuctionDate.ErrorColor = System.Drawing.Color.Red;
      editAuctionDate.InsertKeyMode = InsertKeyMode.Overwrite;
      editAuctionDate.Location = new System.Drawing.Point(136, 36);
      editAuctionDate.Mask = "00/00/0000";
      editAuctionDate.MaxDate = new System.DateTime(((long) (0)));
      editAuctionDate.MinDate = new System.DateTime(((long) (0)));
      editAuctionDate.Name = "editAuctionDate";
      editAuctionDate.NormalColor = System.Drawing.SystemColors.Window;
      editAuctionDate.Size = new System.Drawing.Size(111, 20);
      editAuctionDate.TabIndex = 39;
      editAuctionDate.Value = new System.DateTime(((long) (0)));
      // 
      // ralraRexLabel11
      // 
      ralraRexLabel11.AutoSize = true;
      ralraRexLabel11.Location = new System.Drawing.Point(8, 39);
      ralraRexLabel11.Name = "ralraRexLabel11";
      ralraRexLabel11.Size = new System.Drawing.Size(99, 13);
      ralraRexLabel11.TabIndex = 38;
      ralraRexLabel11.Text = "Дата проведения:";
      ralraRexLabel11.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // tpAdditionalInfo
      // 
      tpAdditionalInfo.Controls.Add(groupBox2);
      tpAdditionalInfo.Location = new System.Drawing.Point(4, 22);
      tpAdditionalInfo.Name = "tpAdditionalInfo";
      tpAdditionalInfo.Padding = new Padding(3);
      tpAdditionalInfo.Size = new System.Drawing.Size(666, 93);
      tpAdditionalInfo.TabIndex = 1;
      tpAdditionalInfo.Text = "Дополнительно";
      tpAdditionalInfo.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      groupBox2.Controls.Add(groupBox1);
      groupBox2.Controls.Add(editComment);
      groupBox2.Dock = DockStyle.Fill;
      groupBox2.Location = new System.Drawing.Point(3, 3);
      groupBox2.Name = "groupBox2";
      groupBox2.Size = new System.Drawing.Size(660, 87);
      groupBox2.TabIndex = 45;
      groupBox2.TabStop = false;
      groupBox2.Text = "Комментарий";
      // 
      // groupBox1
      // 
      groupBox1.Controls.Add(editNoticeDate);
      groupBox1.Controls.Add(label4);
      groupBox1.Controls.Add(editNoticeNumber);
      groupBox1.Controls.Add(label3);
      groupBox1.Dock = DockStyle.Bottom;
      groupBox1.Location = new System.Drawing.Point(3, 41);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new System.Drawing.Size(654, 43);
      groupBox1.TabIndex = 46;
      groupBox1.TabStop = false;
      groupBox1.Text = "Извещение";
      // 
      // editNoticeDate
      // 
      editNoticeDate.BackColor = System.Drawing.SystemColors.Window;
      editNoticeDate.Checked = false;
      editNoticeDate.DataBindings.Add(new Binding("Value", bindingSourceAuction, "NOTICE_DATE", true));
      editNoticeDate.DefaultDay = 10;
      editNoticeDate.DefaultMonth = 1;
      editNoticeDate.DefaultYear = 2008;
      editNoticeDate.ErrorColor = System.Drawing.Color.Red;
      editNoticeDate.InsertKeyMode = InsertKeyMode.Overwrite;
      editNoticeDate.Location = new System.Drawing.Point(136, 14);
      editNoticeDate.Mask = "00/00/0000";
      editNoticeDate.MaxDate = new System.DateTime(((long) (0)));
      editNoticeDate.MinDate = new System.DateTime(((long) (0)));
      editNoticeDate.Name = "editNoticeDate";
      editNoticeDate.NormalColor = System.Drawing.SystemColors.Window;
      editNoticeDate.Size = new System.Drawing.Size(110, 20);
      editNoticeDate.TabIndex = 1;
      editNoticeDate.Value = new System.DateTime(((long) (0)));
      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(8, 17);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(36, 13);
      label4.TabIndex = 0;
      label4.Text = "Дата:";
      // 
      // editNoticeNumber
      // 
      editNoticeNumber.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      editNoticeNumber.BackColor = System.Drawing.SystemColors.Window;
      editNoticeNumber.DataBindings.Add(new Binding("Text", bindingSourceAuction, "NOTICE_NUM", true));
      editNoticeNumber.Location = new System.Drawing.Point(333, 14);
      editNoticeNumber.Name = "editNoticeNumber";
      editNoticeNumber.Size = new System.Drawing.Size(313, 20);
      editNoticeNumber.TabIndex = 3;
      editNoticeNumber.TabStop = false;
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(253, 17);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(44, 13);
      label3.TabIndex = 2;
      label3.Text = "Номер:";
      // 
      // editComment
      // 
      editComment.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      editComment.DataBindings.Add(new Binding("Text", bindingSourceAuction, "COMMENT", true));
      editComment.Location = new System.Drawing.Point(14, 19);
      editComment.Name = "editComment";
      editComment.Size = new System.Drawing.Size(635, 20);
      editComment.TabIndex = 1;
      // 
      // toolStrip1
      // 
      toolStrip1.Items.AddRange(new ToolStripItem[] {
            tsbAdd,
            tsbEdit,
            tsbDel});
      toolStrip1.Location = new System.Drawing.Point(0, 119);
      toolStrip1.Name = "toolStrip1";
      toolStrip1.Size = new System.Drawing.Size(674, 25);
      toolStrip1.TabIndex = 0;
      toolStrip1.Text = "toolStrip1";
      // 
      // tsbAdd
      // 
      tsbAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
      tsbAdd.Image = ((System.Drawing.Image) (resources.GetObject("tsbAdd.Image")));
      tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
      tsbAdd.Name = "tsbAdd";
      tsbAdd.Size = new System.Drawing.Size(23, 22);
      tsbAdd.Text = "Добавить";
      tsbAdd.Click += new System.EventHandler(tsbAdd_Click);
      // 
      // tsbEdit
      // 
      tsbEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
      tsbEdit.Image = ((System.Drawing.Image) (resources.GetObject("tsbEdit.Image")));
      tsbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
      tsbEdit.Name = "tsbEdit";
      tsbEdit.Size = new System.Drawing.Size(23, 22);
      tsbEdit.Text = "Изменить";
      tsbEdit.Click += new System.EventHandler(tsbEdit_Click);
      // 
      // tsbDel
      // 
      tsbDel.DisplayStyle = ToolStripItemDisplayStyle.Image;
      tsbDel.Image = ((System.Drawing.Image) (resources.GetObject("tsbDel.Image")));
      tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
      tsbDel.Name = "tsbDel";
      tsbDel.Size = new System.Drawing.Size(23, 22);
      tsbDel.Text = "Удалить";
      tsbDel.Click += new System.EventHandler(tsbDel_Click);
      // 
      // AuctionForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(674, 461);
      Controls.Add(tecItems);
      Controls.Add(toolStrip1);
      Controls.Add(tcMain);
      MinimumSize = new System.Drawing.Size(690, 500);
      Name = "AuctionForm";
      Text = "Аукцион";
      Shown += new System.EventHandler(AuctionForm_Shown);
      Controls.SetChildIndex(tcMain, 0);
      Controls.SetChildIndex(toolStrip1, 0);
      Controls.SetChildIndex(tecItems, 0);
      Controls.SetChildIndex(pBottom, 0);
      pBottom.ResumeLayout(false);
      tcMain.ResumeLayout(false);
      tpMain.ResumeLayout(false);
      tpMain.PerformLayout();
      ((ISupportInitialize) (bindingSourceAuction)).EndInit();
      tpAdditionalInfo.ResumeLayout(false);
      groupBox2.ResumeLayout(false);
      groupBox2.PerformLayout();
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      toolStrip1.ResumeLayout(false);
      toolStrip1.PerformLayout();
      ResumeLayout(false);
      PerformLayout();

    }
  }
}
