namespace ralraRex.Contracts.Client.TaskProgram
{
    partial class TaskProgramForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.GroupBox groupBox;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecStores;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tsbAddStore;
        private System.Windows.Forms.ToolStripButton tsbDeleteStore;
        private System.Windows.Forms.ToolStripButton tsbEditStore;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.labelComment = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.tecStores = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbAddStore = new System.Windows.Forms.ToolStripButton();
            this.tsbEditStore = new System.Windows.Forms.ToolStripButton();
            this.tsbDeleteStore = new System.Windows.Forms.ToolStripButton();
            this.pBottom.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(331, 2);
            this.bOK.Size = new System.Drawing.Size(75, 25);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(406, 2);
            this.bCancel.Size = new System.Drawing.Size(75, 25);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(256, 2);
            this.bSave.Size = new System.Drawing.Size(75, 25);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 403);
            this.pBottom.Margin = new System.Windows.Forms.Padding(2);
            this.pBottom.Padding = new System.Windows.Forms.Padding(2);
            this.pBottom.Size = new System.Drawing.Size(483, 29);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(172, 2);
            this.bNext.Size = new System.Drawing.Size(84, 25);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(88, 2);
            this.bPrev.Size = new System.Drawing.Size(84, 25);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(8, 30);
            this.labelName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(86, 13);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Наименование:";
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(8, 89);
            this.labelComment.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(80, 13);
            this.labelComment.TabIndex = 2;
            this.labelComment.Text = "Комментарий:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(94, 28);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxName.MaxLength = 500;
            this.textBoxName.Multiline = true;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(379, 45);
            this.textBoxName.TabIndex = 3;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(94, 87);
            this.textBoxComment.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxComment.MaxLength = 500;
            this.textBoxComment.Multiline = true;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(379, 45);
            this.textBoxComment.TabIndex = 4;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.tecStores);
            this.groupBox.Controls.Add(this.toolStrip);
            this.groupBox.Location = new System.Drawing.Point(11, 137);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(462, 261);
            this.groupBox.TabIndex = 13;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Склады";
            // 
            // tecStores
            // 
            this.tecStores.BackColor = System.Drawing.SystemColors.Control;
            this.tecStores.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecStores.DataSource = null;
            this.tecStores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecStores.Location = new System.Drawing.Point(3, 41);
            this.tecStores.Mnemocode = "TASK_PROGRAM_STORES";
            this.tecStores.Name = "tecStores";
            this.tecStores.ObjectList = null;
            this.tecStores.SearchingEnabled = true;
            this.tecStores.Size = new System.Drawing.Size(456, 217);
            this.tecStores.TabIndex = 6;
            this.tecStores.Load += new System.EventHandler(this.tecStores_Load);
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddStore,
            this.tsbEditStore,
            this.tsbDeleteStore});
            this.toolStrip.Location = new System.Drawing.Point(3, 16);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(456, 25);
            this.toolStrip.TabIndex = 7;
            this.toolStrip.Text = "toolStrip";
            // 
            // tsbAddStore
            // 
            this.tsbAddStore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddStore.Image = global::ralraRex.Contracts.Properties.Resources.Добавить_16x16;
            this.tsbAddStore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddStore.Name = "tsbAddStore";
            this.tsbAddStore.Size = new System.Drawing.Size(23, 22);
            this.tsbAddStore.Text = "Добавить склад";
            this.tsbAddStore.Click += new System.EventHandler(this.tsbAddStore_Click);
            // 
            // tsbEditStore
            // 
            this.tsbEditStore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEditStore.Image = global::ralraRex.Contracts.Properties.Resources.Редактировать_16x16;
            this.tsbEditStore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditStore.Name = "tsbEditStore";
            this.tsbEditStore.Size = new System.Drawing.Size(23, 22);
            this.tsbEditStore.Text = "Редактировать тип госконтракта для склада";
            this.tsbEditStore.Click += new System.EventHandler(this.tsbEditStore_Click);
            // 
            // tsbDeleteStore
            // 
            this.tsbDeleteStore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDeleteStore.Image = global::ralraRex.Contracts.Properties.Resources.Удалить_16x16;
            this.tsbDeleteStore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeleteStore.Name = "tsbDeleteStore";
            this.tsbDeleteStore.Size = new System.Drawing.Size(23, 22);
            this.tsbDeleteStore.Text = "Удалить склад";
            this.tsbDeleteStore.Click += new System.EventHandler(this.tsbDeleteStore_Click);
            // 
            // TaskProgramForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 432);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TaskProgramForm";
            this.Text = "TaskProgramForm";
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textBoxName, 0);
            this.Controls.SetChildIndex(this.textBoxComment, 0);
            this.Controls.SetChildIndex(this.labelComment, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.pBottom.ResumeLayout(false);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
