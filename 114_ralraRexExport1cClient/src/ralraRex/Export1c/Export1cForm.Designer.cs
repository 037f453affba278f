using System.Windows.Forms;
using System;
namespace ralraRex.Export1c
{
    partial class Export1cForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this.components = new System.ComponentModel.Container();
            this.buttonReport = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.buttonClose = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.buttonDictionary = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpMain = new System.Windows.Forms.TabPage();
            this.rbUseContractor = new System.Windows.Forms.RadioButton();
            this.rbUseStore = new System.Windows.Forms.RadioButton();
            this.contractors = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.stores = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.documents = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.groupBoxDate = new System.Windows.Forms.GroupBox();
            this.period = new ralraRex.MetaData.Controls.UCSmartPeriod();
            this.groupBoxPath = new System.Windows.Forms.GroupBox();
            this.textPath = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.tpCustom = new System.Windows.Forms.TabPage();
            this.userControlSettings = new ralraRex.Export1c.Client.UserControlSettings();
            this.tabControl1.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.groupBoxDate.SuspendLayout();
            this.groupBoxPath.SuspendLayout();
            this.tpCustom.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonReport
            // 
            this.buttonReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReport.Location = new System.Drawing.Point(189, 531);
            this.buttonReport.Name = "buttonReport";
            this.buttonReport.Size = new System.Drawing.Size(75, 25);
            this.buttonReport.TabIndex = 0;
            this.buttonReport.Text = "Отчет";
            this.buttonReport.UseCompatibleTextRendering = true;
            this.buttonReport.UseVisualStyleBackColor = true;
            this.buttonReport.Click += new System.EventHandler(this.ButtonReport_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(366, 531);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseCompatibleTextRendering = true;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // buttonDictionary
            // 
            this.buttonDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDictionary.Location = new System.Drawing.Point(270, 531);
            this.buttonDictionary.Name = "buttonDictionary";
            this.buttonDictionary.Size = new System.Drawing.Size(90, 25);
            this.buttonDictionary.TabIndex = 1;
            this.buttonDictionary.Text = "Справочники";
            this.buttonDictionary.UseCompatibleTextRendering = true;
            this.buttonDictionary.UseVisualStyleBackColor = true;
            this.buttonDictionary.Click += new System.EventHandler(this.ButtonDictionary_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpMain);
            this.tabControl1.Controls.Add(this.tpCustom);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(444, 525);
            this.tabControl1.TabIndex = 7;
            // 
            // tpMain
            // 
            this.tpMain.Controls.Add(this.rbUseContractor);
            this.tpMain.Controls.Add(this.rbUseStore);
            this.tpMain.Controls.Add(this.contractors);
            this.tpMain.Controls.Add(this.stores);
            this.tpMain.Controls.Add(this.documents);
            this.tpMain.Controls.Add(this.groupBoxDate);
            this.tpMain.Controls.Add(this.groupBoxPath);
            this.tpMain.Location = new System.Drawing.Point(4, 22);
            this.tpMain.Name = "tpMain";
            this.tpMain.Padding = new System.Windows.Forms.Padding(3);
            this.tpMain.Size = new System.Drawing.Size(436, 499);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "Параметры";
            this.tpMain.UseVisualStyleBackColor = true;
            // 
            // rbUseContractor
            // 
            this.rbUseContractor.AutoSize = true;
            this.rbUseContractor.Location = new System.Drawing.Point(13, 381);
            this.rbUseContractor.Name = "rbUseContractor";
            this.rbUseContractor.Size = new System.Drawing.Size(14, 13);
            this.rbUseContractor.TabIndex = 12;
            this.rbUseContractor.UseVisualStyleBackColor = true;
            this.rbUseContractor.CheckedChanged += new System.EventHandler(this.rbUseStore_CheckedChanged);
            // 
            // rbUseStore
            // 
            this.rbUseStore.AutoSize = true;
            this.rbUseStore.Checked = true;
            this.rbUseStore.Location = new System.Drawing.Point(13, 242);
            this.rbUseStore.Name = "rbUseStore";
            this.rbUseStore.Size = new System.Drawing.Size(14, 13);
            this.rbUseStore.TabIndex = 11;
            this.rbUseStore.TabStop = true;
            this.rbUseStore.UseVisualStyleBackColor = true;
            this.rbUseStore.CheckedChanged += new System.EventHandler(this.rbUseStore_CheckedChanged);
            // 
            // contractors
            // 
            this.contractors.AllowSaveState = false;
            this.contractors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contractors.Caption = "Контрагент";
            this.contractors.Location = new System.Drawing.Point(35, 366);
            this.contractors.Mnemocode = "CONTRACTOR";
            this.contractors.MultiSelect = true;
            this.contractors.Name = "contractors";
            this.contractors.Pinnable = false;
            this.contractors.Size = new System.Drawing.Size(398, 127);
            this.contractors.TabIndex = 10;
            // 
            // stores
            // 
            this.stores.AllowSaveState = false;
            this.stores.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stores.Caption = "Склады";
            this.stores.Location = new System.Drawing.Point(35, 225);
            this.stores.Mnemocode = "STORE";
            this.stores.MultiSelect = true;
            this.stores.Name = "stores";
            this.stores.Pinnable = false;
            this.stores.Size = new System.Drawing.Size(398, 133);
            this.stores.TabIndex = 8;
            // 
            // documents
            // 
            this.documents.AllowSaveState = false;
            this.documents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documents.Caption = "Типы документов";
            this.documents.Location = new System.Drawing.Point(3, 113);
            this.documents.Mnemocode = "TABLE_DATA";
            this.documents.MultiSelect = true;
            this.documents.Name = "documents";
            this.documents.Pinnable = false;
            this.documents.Size = new System.Drawing.Size(430, 106);
            this.documents.TabIndex = 7;
            this.documents.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.documents_BeforePluginShow);
            // 
            // groupBoxDate
            // 
            this.groupBoxDate.Controls.Add(this.period);
            this.groupBoxDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxDate.Location = new System.Drawing.Point(3, 58);
            this.groupBoxDate.Name = "groupBoxDate";
            this.groupBoxDate.Size = new System.Drawing.Size(430, 55);
            this.groupBoxDate.TabIndex = 6;
            this.groupBoxDate.TabStop = false;
            this.groupBoxDate.Text = "Период";
            // 
            // period
            // 
            this.period.Location = new System.Drawing.Point(10, 20);
            this.period.Name = "period";
            this.period.Size = new System.Drawing.Size(222, 21);
            this.period.TabIndex = 0;
            // 
            // groupBoxPath
            // 
            this.groupBoxPath.Controls.Add(this.textPath);
            this.groupBoxPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxPath.Location = new System.Drawing.Point(3, 3);
            this.groupBoxPath.Name = "groupBoxPath";
            this.groupBoxPath.Size = new System.Drawing.Size(430, 55);
            this.groupBoxPath.TabIndex = 9;
            this.groupBoxPath.TabStop = false;
            this.groupBoxPath.Text = "Каталог сохранения файла";
            // 
            // textPath
            // 
            this.textPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPath.BackColor = System.Drawing.SystemColors.Window;
            // 
            // textPath.Button
            // 
            this.textPath.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textPath.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textPath.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textPath.Button.Location = new System.Drawing.Point(377, 0);
            this.textPath.Button.Name = "internalBtn";
            this.textPath.Button.Size = new System.Drawing.Size(17, 16);
            this.textPath.Button.TabIndex = 0;
            this.textPath.Button.TabStop = false;
            this.textPath.Button.Text = "...";
            this.textPath.Button.UseCompatibleTextRendering = true;
            this.textPath.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textPath.DataMember = null;
            this.textPath.EnterMoveNextControl = true;
            this.textPath.LastSearchString = "";
            this.textPath.Location = new System.Drawing.Point(16, 20);
            this.textPath.Name = "textPath";
            this.textPath.NumericOnly = false;
            this.textPath.SetFromTemplate = false;
            this.textPath.Size = new System.Drawing.Size(398, 20);
            this.textPath.TabIndex = 0;
            this.textPath.Value = "";
            this.textPath.ButtonClick += new System.EventHandler(this.TablePath_ButtonClick);
            // 
            // tpCustom
            // 
            this.tpCustom.Controls.Add(this.userControlSettings);
            this.tpCustom.Location = new System.Drawing.Point(4, 22);
            this.tpCustom.Name = "tpCustom";
            this.tpCustom.Padding = new System.Windows.Forms.Padding(3);
            this.tpCustom.Size = new System.Drawing.Size(436, 499);
            this.tpCustom.TabIndex = 1;
            this.tpCustom.Text = "Дополнительно";
            this.tpCustom.UseVisualStyleBackColor = true;
            // 
            // userControlSettings
            // 
            this.userControlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlSettings.Location = new System.Drawing.Point(3, 3);
            this.userControlSettings.Name = "userControlSettings";
            this.userControlSettings.Size = new System.Drawing.Size(430, 493);
            this.userControlSettings.TabIndex = 0;
            // 
            // Export1cForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 559);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonDictionary);
            this.Controls.Add(this.buttonReport);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 500);
            this.Name = "Export1cForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Выгрузка данных в 1С";
            this.Load += new System.EventHandler(this.Export1cForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.groupBoxDate.ResumeLayout(false);
            this.groupBoxPath.ResumeLayout(false);
            this.groupBoxPath.PerformLayout();
            this.tpCustom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ralraRex.Controls.NewControls.ralraRexButton buttonReport;
        private ralraRex.Controls.NewControls.ralraRexButton buttonClose;
        private MetaData.Client.UCPluginMultiSelect stores;
        private System.Windows.Forms.GroupBox groupBoxDate;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textPath;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpMain;
        private System.Windows.Forms.TabPage tpCustom;
        private MetaData.Controls.UCSmartPeriod period;
        private MetaData.Client.UCPluginMultiSelect documents;
        private System.Windows.Forms.GroupBox groupBoxPath;
        private ralraRex.Controls.NewControls.ralraRexButton buttonDictionary;
        private MetaData.Client.UCPluginMultiSelect contractors;
        private System.Windows.Forms.RadioButton rbUseStore;
        private System.Windows.Forms.RadioButton rbUseContractor;
        private Client.UserControlSettings userControlSettings;
    }
}
