/*
 * Edits a single on/off system option. Object2Control deserializes the option's VALUE into a
 * SysOptionElectronicReceiptsPriority object and shows its Enabled flag in the check box.
 * Control2Object builds a new object from the check box state and serializes it back into VALUE.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.Client.Core.OptionsEx
{
	// UCSysOptionElectronicReceiptsPriority
	public class UCSysOptionElectronicReceiptsPriority : System.Windows.Forms.UserControl, ralraRex.BusinessObjects.ISysOptionEditor
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkBoxEnabled;
		private System.Windows.Forms.ToolTip toolTip1;

		public UCSysOptionElectronicReceiptsPriority()
		{
			this.InitializeComponent();
		}

		#region ISysOptionEditor Members

		public System.Windows.Forms.UserControl Control
		{
			get { return this; }
		}

		/// <summary>
		/// A boolean flag has no invalid state, so validation always returns null and never blocks
		/// saving.
		/// </summary>
		public Exception ValidateValues()
		{
			Exception ret = null;

			return ret;
		}

		public void Control2Object(SYS_OPTION item)
		{
			// A fresh object is built rather than the one read in Object2Control, so only Enabled
			// is set from the editor and any other property keeps its default.
			var sysOption = new ralraRex.BusinessObjects.SysOptions.SysOptionElectronicReceiptsPriority();
			sysOption.Enabled = this.checkBoxEnabled.Checked;

			item.VALUE = SysOption.Serialize(sysOption);
		}

		public void Object2Control(SYS_OPTION item)
		{
			var sysOption = SysOption.Deserialize<ralraRex.BusinessObjects.SysOptions.SysOptionElectronicReceiptsPriority>(item.VALUE);

			this.checkBoxEnabled.Checked = sysOption.Enabled;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// checkBoxEnabled
			// 
			this.checkBoxEnabled.AutoSize = true;
			this.checkBoxEnabled.Location = new System.Drawing.Point(16, 15);
			this.checkBoxEnabled.Name = "checkBoxEnabled";
			this.checkBoxEnabled.Size = new System.Drawing.Size(76, 17);
			this.checkBoxEnabled.TabIndex = 1;
			this.checkBoxEnabled.Text = "Включено";
			this.toolTip1.SetToolTip(this.checkBoxEnabled, "Вкл/выкл - включение или отключение настройки приоритета электронных чеков (по умолчанию настройка выключена)");
			this.checkBoxEnabled.UseVisualStyleBackColor = true;
			// 
			// UCSysOptionElectronicReceiptsPriority
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxEnabled);
			this.Name = "UCSysOptionElectronicReceiptsPriority";
			this.Size = new System.Drawing.Size(116, 46);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
