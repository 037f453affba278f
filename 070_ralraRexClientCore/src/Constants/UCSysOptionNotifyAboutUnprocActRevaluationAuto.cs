/*
 * Edits a system option made of an on/off flag and two whole-number periods, moving it between the
 * SYS_OPTION VALUE text and three controls with SysOption serialization. Object2Control fills the
 * controls from VALUE, then enables or disables the period editors to match the checkbox, and the
 * checkbox handler repeats that on each toggle. Control2Object builds a new settings object from
 * the current control values, and ValidateValues rejects a zero in either period.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.MetaData.Cache;

namespace ralraRex.Client.Core.Constants
{
	public class UCSysOptionNotifyAboutUnprocActRevaluationAuto : UserControl, ISysOptionEditor
	{
		private System.ComponentModel.IContainer components = null;

		private CheckBox editEnabled;

		private NumericUpDown editCheckPeriod;

		private Label label1;

		private Label label3;

		private NumericUpDown editNotifyPeriod;

		public UserControl Control
		{
			get
			{
				return this;
			}
		}

		public Exception ValidateValues()
		{
			// decimal.ToInt32 drops the fraction (2.7 becomes 2), so the check sees the same
			// numbers that Control2Object stores.
			int checkPeriod = decimal.ToInt32(this.editCheckPeriod.Value), notifyPeriod = decimal.ToInt32(this.editNotifyPeriod.Value);
			// Only zero is refused; with no Minimum or Maximum set, NumericUpDown keeps its
			// default range of 0 to 100, so zero is the only low value a user can enter.
			if (checkPeriod == 0 || notifyPeriod == 0)
			{
				return new Exception("Нулевые значения недопустимы.");
			}
			return null;
		}

		public void Control2Object(SYS_OPTION item)
		{
			SysOptionNotifyAboutUnprocActRevaluationAuto data = new SysOptionNotifyAboutUnprocActRevaluationAuto
			{
				Enabled = this.editEnabled.Checked,
				CheckPeriod = decimal.ToInt32(this.editCheckPeriod.Value),
				NotifyPeriod = decimal.ToInt32(this.editNotifyPeriod.Value)
			};
			item.VALUE = SysOption.Serialize(data);
		}

		public void Object2Control(SYS_OPTION item)
		{
			// With a null VALUE the controls keep their designer defaults (unchecked, 0 and 0),
			// but the enable state below is still applied.
			if (item.VALUE != null)
			{
				SysOptionNotifyAboutUnprocActRevaluationAuto sysOptionNotifyAboutUnprocActRevaluationAuto = SysOption.Deserialize<SysOptionNotifyAboutUnprocActRevaluationAuto>(item.VALUE);
				this.editEnabled.Checked = sysOptionNotifyAboutUnprocActRevaluationAuto.Enabled;
				// Setting Value throws ArgumentOutOfRangeException if the stored number lies
				// outside the control's 0 to 100 range.
				this.editCheckPeriod.Value = sysOptionNotifyAboutUnprocActRevaluationAuto.CheckPeriod;
				this.editNotifyPeriod.Value = sysOptionNotifyAboutUnprocActRevaluationAuto.NotifyPeriod;
			}
			this.SetControlsState();
		}

		private void SetControlsState()
		{
			this.editCheckPeriod.Enabled = this.editEnabled.Checked;
			this.editNotifyPeriod.Enabled = this.editEnabled.Checked;
		}

		public UCSysOptionNotifyAboutUnprocActRevaluationAuto()
		{
			this.InitializeComponent();
		}

		private void editEnabled_CheckedChanged(object sender, EventArgs e)
		{
			this.SetControlsState();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.editEnabled = new CheckBox();
			this.editCheckPeriod = new NumericUpDown();
			this.label1 = new Label();
			this.label3 = new Label();
			this.editNotifyPeriod = new NumericUpDown();
			((System.ComponentModel.ISupportInitialize)this.editCheckPeriod).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.editNotifyPeriod).BeginInit();
			this.SuspendLayout();
			this.editEnabled.AutoSize = true;
			this.editEnabled.Location = new Point(3, 3);
			this.editEnabled.Name = "editEnabled";
			this.editEnabled.Size = new Size(76, 17);
			this.editEnabled.TabIndex = 4;
			this.editEnabled.Text = "Включено";
			this.editEnabled.UseVisualStyleBackColor = true;
			this.editEnabled.CheckedChanged += new EventHandler(this.editEnabled_CheckedChanged);
			this.editCheckPeriod.Location = new Point(221, 30);
			this.editCheckPeriod.Name = "editCheckPeriod";
			this.editCheckPeriod.Size = new Size(49, 20);
			this.editCheckPeriod.TabIndex = 5;
			this.editCheckPeriod.TextAlign = HorizontalAlignment.Center;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(3, 32);
			this.label1.Name = "label1";
			this.label1.Size = new Size(186, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Период проверки документов (дни)";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(3, 60);
			this.label3.Name = "label3";
			this.label3.Size = new Size(210, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "Период отображения оповещения (мин)";
			this.editNotifyPeriod.Location = new Point(221, 58);
			this.editNotifyPeriod.Name = "editNotifyPeriod";
			this.editNotifyPeriod.Size = new Size(49, 20);
			this.editNotifyPeriod.TabIndex = 9;
			this.editNotifyPeriod.TextAlign = HorizontalAlignment.Center;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.editNotifyPeriod);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.editCheckPeriod);
			this.Controls.Add(this.editEnabled);
			this.Name = "UCSysOptionNotifyAboutUnprocActRevaluationAuto";
			this.Size = new Size(291, 90);
			((System.ComponentModel.ISupportInitialize)this.editCheckPeriod).EndInit();
			((System.ComponentModel.ISupportInitialize)this.editNotifyPeriod).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
