/*
 * Edits one system option whose value is kept as a JSON string. The option holds a checkbox that
 * turns the automatic check on, two multi-select lists of pricing-control entries, a multi-select
 * list of store types and a single quarantine store-type picker. Object2Control fills the controls
 * from the JSON, and ValidateValues requires every list and the picker to be filled, but only
 * while the checkbox is on. Control2Object packs the controls into the private
 * AutoRevaluationSetting class and serializes it back into the option. All three methods use the
 * child controls that the constructor builds through InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Newtonsoft.Json;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// 系统选项 - 自动重新计价 设置
    /// </summary>
    public class UCSysOptionAutoRevaluation : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private UCPluginMultiSelect ucSupplierCheckRevaluation;
        private System.Windows.Forms.GroupBox groupBox2;
        private UCPluginMultiSelect ucSupplierCheckQuarantine;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private UCPluginMultiSelect ucStores;
        private MetaPluginDictionarySelectControl ucStoreQuarantine;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkAutoRevaluationAfteInvProc;

        public UCSysOptionAutoRevaluation() { InitializeComponent(); }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            // With the checkbox off nothing else is checked, so empty lists and an empty picker
            // are accepted and saved as they are.
            if (!chkAutoRevaluationAfteInvProc.Checked) 
                return null;

            if (!ucSupplierCheckRevaluation.Items.Any())
                return new Exception("Не заполен список контролей ценообразования для переоценки.");

            if (!ucSupplierCheckQuarantine.Items.Any())
                return new Exception("Не заполен список контролей ценообразования для карантина.");

            if (!ucStores.Items.Any())
                return new Exception("Не заполнен список типов складов для проверки.");

            // Both tests are needed: the picker can report itself empty, or it can hold Guid.Empty
            // as its value.
            if (ucStoreQuarantine.ValueIsEmpty || ucStoreQuarantine.Guid == Guid.Empty)
                return new Exception("Не выбран тип склада \"Карантин\".");

            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            // ValidateValues is not called from here, so an unselected quarantine store type is
            // saved as Guid.Empty and empty lists are saved as empty JSON arrays.
            var setting = new AutoRevaluationSetting
            {
                AutoRevaluationWithInvoiceProc = chkAutoRevaluationAfteInvProc.Checked,
                RevaluationControls = ucSupplierCheckRevaluation.Items.Select(_ => _.Guid).ToList(),
                QuarantineControls = ucSupplierCheckQuarantine.Items.Select(_ => _.Guid).ToList(),
                RevaluationStoreTypes = ucStores.Items.Select(_ => _.Guid).ToList(),
                QuarantineStoreType = ucStoreQuarantine.Guid
            };

            item.VALUE = JsonConvert.SerializeObject(setting); //объект в json-строку
        }

        public void Object2Control(SYS_OPTION item)
        {
            // A blank value returns early and leaves every control as InitializeComponent left it.
            if (string.IsNullOrWhiteSpace(item.VALUE))
                return;

            var v = 
                JsonConvert.DeserializeObject<AutoRevaluationSetting>(item.VALUE); //строка из json в объект

            chkAutoRevaluationAfteInvProc.Checked = v.AutoRevaluationWithInvoiceProc;

            // Each stored Guid is appended in stored order, and the lists are not cleared
            // beforehand.
            foreach (var control in v.RevaluationControls)
            {
                ucSupplierCheckRevaluation.AddItem(control);
            }

            foreach (var control in v.QuarantineControls)
            {
                ucSupplierCheckQuarantine.AddItem(control);
            }

            foreach (var control in v.RevaluationStoreTypes)
            {
                ucStores.AddItem(control);
            }

            ucStoreQuarantine.Guid = v.QuarantineStoreType;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ucSupplierCheckRevaluation = new UCPluginMultiSelect();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ucSupplierCheckQuarantine = new UCPluginMultiSelect();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ucStores = new UCPluginMultiSelect();
            this.ucStoreQuarantine = new MetaPluginDictionarySelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.chkAutoRevaluationAfteInvProc = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucSupplierCheckRevaluation
            // 
            this.ucSupplierCheckRevaluation.AllowSaveState = false;
            this.ucSupplierCheckRevaluation.Caption = "";
            this.ucSupplierCheckRevaluation.Dock = DockStyle.Fill;
            this.ucSupplierCheckRevaluation.Location = new Point(3, 16);
            this.ucSupplierCheckRevaluation.Mnemocode = "SUPPLIER_DATA_CHECK_NEW";
            this.ucSupplierCheckRevaluation.MultiSelect = true;
            this.ucSupplierCheckRevaluation.Name = "ucSupplierCheckRevaluation";
            this.ucSupplierCheckRevaluation.Pinnable = false;
            this.ucSupplierCheckRevaluation.Size = new Size(446, 121);
            this.ucSupplierCheckRevaluation.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ucSupplierCheckQuarantine);
            this.groupBox2.Dock = DockStyle.Top;
            this.groupBox2.Location = new Point(0, 157);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(452, 140);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Список контролей ценообразования для карантина";
            // 
            // ucSupplierCheckQuarantine
            // 
            this.ucSupplierCheckQuarantine.AllowSaveState = false;
            this.ucSupplierCheckQuarantine.Caption = "";
            this.ucSupplierCheckQuarantine.Dock = DockStyle.Fill;
            this.ucSupplierCheckQuarantine.Location = new Point(3, 16);
            this.ucSupplierCheckQuarantine.Mnemocode = "SUPPLIER_DATA_CHECK_NEW";
            this.ucSupplierCheckQuarantine.MultiSelect = true;
            this.ucSupplierCheckQuarantine.Name = "ucSupplierCheckQuarantine";
            this.ucSupplierCheckQuarantine.Pinnable = false;
            this.ucSupplierCheckQuarantine.Size = new Size(446, 121);
            this.ucSupplierCheckQuarantine.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucSupplierCheckRevaluation);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Location = new Point(0, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(452, 140);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Список контролей ценообразования для переоценки";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ucStores);
            this.groupBox3.Dock = DockStyle.Top;
            this.groupBox3.Location = new Point(0, 297);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(452, 123);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Типы складов для проверки";
            // 
            // ucStores
            // 
            this.ucStores.AllowSaveState = false;
            this.ucStores.Caption = "";
            this.ucStores.Dock = DockStyle.Fill;
            this.ucStores.Location = new Point(3, 16);
            this.ucStores.Mnemocode = "STORE_TYPES";
            this.ucStores.MultiSelect = true;
            this.ucStores.Name = "ucStores";
            this.ucStores.Pinnable = false;
            this.ucStores.Size = new Size(446, 104);
            this.ucStores.TabIndex = 1;
            // 
            // ucStoreQuarantine
            // 
            this.ucStoreQuarantine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucStoreQuarantine.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucStoreQuarantine.ELikeTextOption = ELikeTextOption.None;
            this.ucStoreQuarantine.FocusAfterSelectEntity = true;
            this.ucStoreQuarantine.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            this.ucStoreQuarantine.Location = new Point(6, 439);
            this.ucStoreQuarantine.Name = "ucStoreQuarantine";
            this.ucStoreQuarantine.PluginMnemocode = "STORE_TYPES";
            this.ucStoreQuarantine.SelectNextControlAfterSelectEntity = false;
            this.ucStoreQuarantine.Size = new Size(446, 20);
            this.ucStoreQuarantine.TabIndex = 13;
            this.ucStoreQuarantine.UseEnterToOpenPlugin = true;
            this.ucStoreQuarantine.UseSpaceToOpenPlugin = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Top;
            this.label1.Location = new Point(0, 420);
            this.label1.Name = "label1";
            this.label1.Size = new Size(135, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "  Тип склада \"Карантин\":";
            // 
            // chkAutoRevaluationAfteInvProc
            // 
            this.chkAutoRevaluationAfteInvProc.AutoSize = true;
            this.chkAutoRevaluationAfteInvProc.Dock = DockStyle.Top;
            this.chkAutoRevaluationAfteInvProc.Location = new Point(0, 0);
            this.chkAutoRevaluationAfteInvProc.Name = "chkAutoRevaluationAfteInvProc";
            this.chkAutoRevaluationAfteInvProc.Size = new Size(452, 17);
            this.chkAutoRevaluationAfteInvProc.TabIndex = 14;
            this.chkAutoRevaluationAfteInvProc.Text = "Автоматическая проверка при проведении приходной накладной";
            this.chkAutoRevaluationAfteInvProc.UseVisualStyleBackColor = true;
            // 
            // UCSysOptionAutoRevaluation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ucStoreQuarantine);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chkAutoRevaluationAfteInvProc);
            this.Name = "UCSysOptionAutoRevaluation";
            this.Size = new Size(452, 462);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Newtonsoft uses these property names as the JSON keys, so renaming one stops values that
        /// were saved earlier from mapping back to it.
        /// </summary>
        private class AutoRevaluationSetting
        {
            public bool AutoRevaluationWithInvoiceProc { get; set; }
            public List<Guid> RevaluationControls { get; set; }
            public List<Guid> QuarantineControls { get; set; }
            public List<Guid> RevaluationStoreTypes { get; set; }
            public Guid QuarantineStoreType { get; set; }
        }
    }
}
