/*
 * Edits an option made of two flags and two GUID lists, with each list chosen in a multi-select
 * picker: one uses the STORE_TYPE mnemocode and the other KIZ_ERR_702. Object2Control deserializes
 * VALUE, or uses a default object, and adds each stored GUID to its picker. Control2Object
 * rebuilds a settings object from the checkboxes and picker items and serializes it back into
 * VALUE. The checkbox at the top turns the store-type picker on or off, and ValidateValues accepts
 * any input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.BusinessObjects.SysOptions;
using ralraRex.CommonEx;

namespace ralraRex.Client.Core.OptionsEx
{
	public class UCSysOptionSetKizReadyState2 : UserControl, ISysOptionEditor
	{
		private IContainer components = null;

		private CheckBox checkBoxUseDateEnterCirculation;

		private MetaData.Client.UCPluginMultiSelect storeTypes;

		private CheckBox checkBoxBeforeCompletedSuccessfully;

		private Label labelComment;

		private MetaData.Client.UCPluginMultiSelect kizErr702;

		private Label label1;

		public UserControl Control
		{
			get
			{
				return this;
			}
		}

		public UCSysOptionSetKizReadyState2()
		{
			this.InitializeComponent();
			// The designer sets Checked = true before it attaches the CheckedChanged handler, so
			// no event fired; this call brings the picker's enabled state in line with that
			// initial tick.
			this.BeforeCompletedSuccessfullyCheckedChanged(this.checkBoxBeforeCompletedSuccessfully, EventArgs.Empty);
		}

		public void Control2Object(SYS_OPTION item)
		{
			SysOptionSetKizReadyState2 sysOptionSetKizReadyState = new SysOptionSetKizReadyState2();
			sysOptionSetKizReadyState.BeforeCompletedSuccessfully = this.checkBoxBeforeCompletedSuccessfully.Checked;
			sysOptionSetKizReadyState.UseDateEnterCirculation = this.checkBoxUseDateEnterCirculation.Checked;
			// The null checks cover a constructor that leaves the lists null, and Clear makes sure
			// each list ends up holding only the picker contents.
			sysOptionSetKizReadyState.StoreTypes = ((sysOptionSetKizReadyState.StoreTypes != null) ? sysOptionSetKizReadyState.StoreTypes : new List<Guid>());
			sysOptionSetKizReadyState.StoreTypes.Clear();
			sysOptionSetKizReadyState.KizErr702 = ((sysOptionSetKizReadyState.KizErr702 != null) ? sysOptionSetKizReadyState.KizErr702 : new List<Guid>());
			sysOptionSetKizReadyState.KizErr702.Clear();
			// GUIDs are taken in the picker's Items order, and an empty picker gives an empty list
			// rather than null.
			foreach (MetaData.Client.DataRowItem dataRowItem in this.storeTypes.Items)
			{
				sysOptionSetKizReadyState.StoreTypes.Add(dataRowItem.Guid);
			}
			foreach (MetaData.Client.DataRowItem kizErr702Item in this.kizErr702.Items)
			{
				sysOptionSetKizReadyState.KizErr702.Add(kizErr702Item.Guid);
			}
			item.VALUE = SysOption.Serialize<SysOptionSetKizReadyState2>(sysOptionSetKizReadyState);
		}

		public void Object2Control(SYS_OPTION item)
		{
			SysOptionSetKizReadyState2 settings = SysOption.DeserializeOrDefault<SysOptionSetKizReadyState2>(item.VALUE) ?? new SysOptionSetKizReadyState2();
			// CheckedChanged fires only when the value actually changes, and that updates the
			// store-type picker's enabled state.
			this.checkBoxBeforeCompletedSuccessfully.Checked = settings.BeforeCompletedSuccessfully;
			this.checkBoxUseDateEnterCirculation.Checked = settings.UseDateEnterCirculation;
			// Items are appended to whatever the picker already holds, and nothing is cleared
			// first; a null list adds nothing.
			foreach (Guid storeTypeId in ((settings.StoreTypes == null) ? new List<Guid>() : settings.StoreTypes))
			{
				this.storeTypes.AddItem(storeTypeId);
			}
			foreach (Guid kizErr702Id in (settings.KizErr702 == null) ? new List<Guid>() : settings.KizErr702)
			{
				this.kizErr702.AddItem(kizErr702Id);
			}
		}

		private void BeforeCompletedSuccessfullyCheckedChanged(object sender, EventArgs e)
		{
			// Only the store-type picker depends on this flag; the KIZ_ERR_702 picker stays
			// enabled.
			this.storeTypes.Enabled = this.checkBoxBeforeCompletedSuccessfully.Checked;
		}

		public Exception ValidateValues()
		{
			return null;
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
			this.checkBoxUseDateEnterCirculation = new CheckBox();
			this.storeTypes = new MetaData.Client.UCPluginMultiSelect();
			this.checkBoxBeforeCompletedSuccessfully = new CheckBox();
			this.labelComment = new Label();
			this.kizErr702 = new MetaData.Client.UCPluginMultiSelect();
			this.label1 = new Label();
			this.SuspendLayout();
			this.checkBoxUseDateEnterCirculation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.checkBoxUseDateEnterCirculation.Location = new Point(20, 560);
			this.checkBoxUseDateEnterCirculation.Name = "checkBoxUseDateEnterCirculation";
			this.checkBoxUseDateEnterCirculation.Size = new Size(700, 20);
			this.checkBoxUseDateEnterCirculation.TabIndex = 1;
			this.checkBoxUseDateEnterCirculation.Text = "Учитывать дату ввода в гражданский оборот";
			this.checkBoxUseDateEnterCirculation.UseVisualStyleBackColor = true;
			this.storeTypes.AllowSaveState = false;
			this.storeTypes.Caption = "Типы складов";
			this.storeTypes.Location = new Point(17, 95);
			this.storeTypes.Margin = new Padding(5);
			this.storeTypes.Mnemocode = "STORE_TYPE";
			this.storeTypes.MultiSelect = true;
			this.storeTypes.Name = "storeTypes";
			this.storeTypes.Pinnable = true;
			this.storeTypes.Size = new Size(500, 200);
			this.storeTypes.TabIndex = 3;
			this.storeTypes.TabStop = false;
			this.checkBoxBeforeCompletedSuccessfully.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.checkBoxBeforeCompletedSuccessfully.Checked = true;
			this.checkBoxBeforeCompletedSuccessfully.CheckState = CheckState.Checked;
			this.checkBoxBeforeCompletedSuccessfully.Location = new Point(20, 20);
			this.checkBoxBeforeCompletedSuccessfully.Name = "checkBoxBeforeCompletedSuccessfully";
			this.checkBoxBeforeCompletedSuccessfully.Size = new Size(700, 20);
			this.checkBoxBeforeCompletedSuccessfully.TabIndex = 4;
			this.checkBoxBeforeCompletedSuccessfully.Text = "После отправки 702 схемы";
			this.checkBoxBeforeCompletedSuccessfully.UseVisualStyleBackColor = true;
			this.checkBoxBeforeCompletedSuccessfully.CheckedChanged += new EventHandler(this.BeforeCompletedSuccessfullyCheckedChanged);
			this.labelComment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelComment.Location = new Point(20, 50);
			this.labelComment.Name = "labelComment";
			this.labelComment.Size = new Size(700, 40);
			this.labelComment.TabIndex = 5;
			this.labelComment.Text = "***При не поднятом флаге КИЗы будут допущены в продажу только после успешного завершения основной, либо 702 схемы";
			this.labelComment.TextAlign = ContentAlignment.MiddleLeft;
			this.kizErr702.AllowSaveState = false;
			this.kizErr702.Caption = "Ошибки для 702 схемы";
			this.kizErr702.Location = new Point(17, 345);
			this.kizErr702.Margin = new Padding(5);
			this.kizErr702.Mnemocode = "KIZ_ERR_702";
			this.kizErr702.MultiSelect = true;
			this.kizErr702.Name = "kizErr702";
			this.kizErr702.Pinnable = true;
			this.kizErr702.Size = new Size(500, 200);
			this.kizErr702.TabIndex = 6;
			this.kizErr702.TabStop = false;
			this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.label1.Location = new Point(20, 300);
			this.label1.Name = "label1";
			this.label1.Size = new Size(700, 40);
			this.label1.TabIndex = 7;
			this.label1.Text = "***Список ошибок, при получении которых в ответ на основную схему в ПН (416, 701, 431) не будет отправляться 702";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			this.AutoScaleDimensions = new SizeF(8f, 16f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.kizErr702);
			this.Controls.Add(this.labelComment);
			this.Controls.Add(this.checkBoxBeforeCompletedSuccessfully);
			this.Controls.Add(this.storeTypes);
			this.Controls.Add(this.checkBoxUseDateEnterCirculation);
			this.Margin = new Padding(4);
			this.Name = "UCSysOptionSetKizReadyState2";
			this.Size = new Size(740, 600);
			this.ResumeLayout(false);
		}
	}
}
