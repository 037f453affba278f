namespace ralraRex.News.Client
{
    partial class NewsForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxHeader = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxEnterprise = new System.Windows.Forms.GroupBox();
            this.ucPluginMultiSelectDrugstores = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.radioButtonCheckedEnterprise = new System.Windows.Forms.RadioButton();
            this.radioButtonAllEnterprise = new System.Windows.Forms.RadioButton();
            this.buttonLoadFile = new System.Windows.Forms.Button();
            this.groupBoxRoles = new System.Windows.Forms.GroupBox();
            this.ucPluginMultiSelectRoles = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.radioButtonCheckedRoles = new System.Windows.Forms.RadioButton();
            this.radioButtonAllRoles = new System.Windows.Forms.RadioButton();
            this.openFileDialogMht = new System.Windows.Forms.OpenFileDialog();
            this.newsViewer1 = new ralraRex.News.Client.NewsViewer();
            this.pBottom.SuspendLayout();
            this.groupBoxEnterprise.SuspendLayout();
            this.groupBoxRoles.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(639, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(714, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(564, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 537);
            this.pBottom.Size = new System.Drawing.Size(792, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(396, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(480, 3);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Заголовок";
            // 
            // textBoxHeader
            // 
            this.textBoxHeader.Location = new System.Drawing.Point(92, 6);
            this.textBoxHeader.MaxLength = 200;
            this.textBoxHeader.Name = "textBoxHeader";
            this.textBoxHeader.Size = new System.Drawing.Size(399, 20);
            this.textBoxHeader.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(513, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Дата создания";
            // 
            // dateTimePickerDate
            // 
            this.dateTimePickerDate.Location = new System.Drawing.Point(650, 6);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(130, 20);
            this.dateTimePickerDate.TabIndex = 3;
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Location = new System.Drawing.Point(144, 32);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(130, 20);
            this.dateTimePickerFrom.TabIndex = 4;
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Location = new System.Drawing.Point(305, 32);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(130, 20);
            this.dateTimePickerTo.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Период актуальности с";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(280, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(19, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "по";
            // 
            // groupBoxEnterprise
            // 
            this.groupBoxEnterprise.Controls.Add(this.ucPluginMultiSelectDrugstores);
            this.groupBoxEnterprise.Controls.Add(this.radioButtonCheckedEnterprise);
            this.groupBoxEnterprise.Controls.Add(this.radioButtonAllEnterprise);
            this.groupBoxEnterprise.Location = new System.Drawing.Point(353, 67);
            this.groupBoxEnterprise.Name = "groupBoxEnterprise";
            this.groupBoxEnterprise.Size = new System.Drawing.Size(335, 154);
            this.groupBoxEnterprise.TabIndex = 5;
            this.groupBoxEnterprise.TabStop = false;
            this.groupBoxEnterprise.Text = "По подразделениям";
            // 
            // ucPluginMultiSelectDrugstores
            // 
            this.ucPluginMultiSelectDrugstores.AllowSaveState = false;
            this.ucPluginMultiSelectDrugstores.Caption = "";
            this.ucPluginMultiSelectDrugstores.Enabled = false;
            this.ucPluginMultiSelectDrugstores.Location = new System.Drawing.Point(25, 65);
            this.ucPluginMultiSelectDrugstores.Mnemocode = "DRUGSTORES";
            this.ucPluginMultiSelectDrugstores.Name = "ucPluginMultiSelectDrugstores";
            this.ucPluginMultiSelectDrugstores.Size = new System.Drawing.Size(304, 83);
            this.ucPluginMultiSelectDrugstores.TabIndex = 125;
            // 
            // radioButtonCheckedEnterprise
            // 
            this.radioButtonCheckedEnterprise.AutoSize = true;
            this.radioButtonCheckedEnterprise.Location = new System.Drawing.Point(15, 42);
            this.radioButtonCheckedEnterprise.Name = "radioButtonCheckedEnterprise";
            this.radioButtonCheckedEnterprise.Size = new System.Drawing.Size(175, 17);
            this.radioButtonCheckedEnterprise.TabIndex = 0;
            this.radioButtonCheckedEnterprise.Text = "Только для выбранных аптек";
            this.radioButtonCheckedEnterprise.UseVisualStyleBackColor = true;
            this.radioButtonCheckedEnterprise.CheckedChanged += new System.EventHandler(this.radioButtonEnterprise_CheckedChanged);
            // 
            // radioButtonAllEnterprise
            // 
            this.radioButtonAllEnterprise.AutoSize = true;
            this.radioButtonAllEnterprise.Checked = true;
            this.radioButtonAllEnterprise.Location = new System.Drawing.Point(15, 19);
            this.radioButtonAllEnterprise.Name = "radioButtonAllEnterprise";
            this.radioButtonAllEnterprise.Size = new System.Drawing.Size(104, 17);
            this.radioButtonAllEnterprise.TabIndex = 0;
            this.radioButtonAllEnterprise.TabStop = true;
            this.radioButtonAllEnterprise.Text = "Для всех аптек";
            this.radioButtonAllEnterprise.UseVisualStyleBackColor = true;
            this.radioButtonAllEnterprise.CheckedChanged += new System.EventHandler(this.radioButtonEnterprise_CheckedChanged);
            // 
            // buttonLoadFile
            // 
            this.buttonLoadFile.Location = new System.Drawing.Point(12, 227);
            this.buttonLoadFile.Name = "buttonLoadFile";
            this.buttonLoadFile.Size = new System.Drawing.Size(158, 23);
            this.buttonLoadFile.TabIndex = 7;
            this.buttonLoadFile.Text = "Загрузить новость";
            this.buttonLoadFile.UseVisualStyleBackColor = true;
            this.buttonLoadFile.Click += new System.EventHandler(this.buttonLoadFile_Click);
            // 
            // groupBoxRoles
            // 
            this.groupBoxRoles.Controls.Add(this.ucPluginMultiSelectRoles);
            this.groupBoxRoles.Controls.Add(this.radioButtonCheckedRoles);
            this.groupBoxRoles.Controls.Add(this.radioButtonAllRoles);
            this.groupBoxRoles.Location = new System.Drawing.Point(12, 67);
            this.groupBoxRoles.Name = "groupBoxRoles";
            this.groupBoxRoles.Size = new System.Drawing.Size(335, 154);
            this.groupBoxRoles.TabIndex = 5;
            this.groupBoxRoles.TabStop = false;
            this.groupBoxRoles.Text = "По ролям пользователей";
            // 
            // ucPluginMultiSelectRoles
            // 
            this.ucPluginMultiSelectRoles.AllowSaveState = false;
            this.ucPluginMultiSelectRoles.Caption = "";
            this.ucPluginMultiSelectRoles.Enabled = false;
            this.ucPluginMultiSelectRoles.Location = new System.Drawing.Point(25, 65);
            this.ucPluginMultiSelectRoles.Mnemocode = "ROLES";
            this.ucPluginMultiSelectRoles.Name = "ucPluginMultiSelectRoles";
            this.ucPluginMultiSelectRoles.Size = new System.Drawing.Size(304, 83);
            this.ucPluginMultiSelectRoles.TabIndex = 125;
            // 
            // radioButtonCheckedRoles
            // 
            this.radioButtonCheckedRoles.AutoSize = true;
            this.radioButtonCheckedRoles.Location = new System.Drawing.Point(15, 42);
            this.radioButtonCheckedRoles.Name = "radioButtonCheckedRoles";
            this.radioButtonCheckedRoles.Size = new System.Drawing.Size(282, 17);
            this.radioButtonCheckedRoles.TabIndex = 0;
            this.radioButtonCheckedRoles.Text = "Только для пользователей с выбранными ролями";
            this.radioButtonCheckedRoles.UseVisualStyleBackColor = true;
            this.radioButtonCheckedRoles.CheckedChanged += new System.EventHandler(this.radioButtonRoles_CheckedChanged);
            // 
            // radioButtonAllRoles
            // 
            this.radioButtonAllRoles.AutoSize = true;
            this.radioButtonAllRoles.Checked = true;
            this.radioButtonAllRoles.Location = new System.Drawing.Point(15, 19);
            this.radioButtonAllRoles.Name = "radioButtonAllRoles";
            this.radioButtonAllRoles.Size = new System.Drawing.Size(152, 17);
            this.radioButtonAllRoles.TabIndex = 0;
            this.radioButtonAllRoles.TabStop = true;
            this.radioButtonAllRoles.Text = "Для всех пользователей";
            this.radioButtonAllRoles.UseVisualStyleBackColor = true;
            this.radioButtonAllRoles.CheckedChanged += new System.EventHandler(this.radioButtonRoles_CheckedChanged);
            // 
            // openFileDialogMht
            // 
            this.openFileDialogMht.DefaultExt = "*.mht";
            this.openFileDialogMht.Filter = "Веб-страница в одном файле (*.mht)|*.mht";
            // 
            // newsViewer1
            // 
            this.newsViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newsViewer1.Content = null;
            this.newsViewer1.Location = new System.Drawing.Point(12, 256);
            this.newsViewer1.Name = "newsViewer1";
            this.newsViewer1.Size = new System.Drawing.Size(768, 278);
            this.newsViewer1.TabIndex = 8;
            // 
            // NewsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.groupBoxRoles);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.newsViewer1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonLoadFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBoxEnterprise);
            this.Controls.Add(this.dateTimePickerFrom);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.textBoxHeader);
            this.Controls.Add(this.dateTimePickerDate);
            this.Name = "NewsForm";
            this.Text = "NewsForm";
            this.Controls.SetChildIndex(this.dateTimePickerDate, 0);
            this.Controls.SetChildIndex(this.textBoxHeader, 0);
            this.Controls.SetChildIndex(this.dateTimePickerTo, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.dateTimePickerFrom, 0);
            this.Controls.SetChildIndex(this.groupBoxEnterprise, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.buttonLoadFile, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.newsViewer1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.groupBoxRoles, 0);
            this.pBottom.ResumeLayout(false);
            this.groupBoxEnterprise.ResumeLayout(false);
            this.groupBoxEnterprise.PerformLayout();
            this.groupBoxRoles.ResumeLayout(false);
            this.groupBoxRoles.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxHeader;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerTo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBoxEnterprise;
        private System.Windows.Forms.RadioButton radioButtonCheckedEnterprise;
        private System.Windows.Forms.RadioButton radioButtonAllEnterprise;
        private System.Windows.Forms.Button buttonLoadFile;
        private System.Windows.Forms.GroupBox groupBoxRoles;
        private System.Windows.Forms.RadioButton radioButtonCheckedRoles;
        private System.Windows.Forms.RadioButton radioButtonAllRoles;
        private System.Windows.Forms.OpenFileDialog openFileDialogMht;
        private MetaData.Client.UCPluginMultiSelect ucPluginMultiSelectDrugstores;
        private MetaData.Client.UCPluginMultiSelect ucPluginMultiSelectRoles;
        private NewsViewer newsViewer1;
    }
}
