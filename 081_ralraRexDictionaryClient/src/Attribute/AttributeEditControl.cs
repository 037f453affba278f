/*
 * Edits attribute values for a set of objects. Prepare picks a header or item business object,
 * loads the editable attributes and keeps a clone as a baseline. On Load, one AttributeItemControl
 * per attribute is docked and bound to its Value, updating on each property change. Save sends
 * only the attributes whose Value differs from the baseline. Prepare must run before the control
 * loads, otherwise Load shows nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using ralraRex.MetaData.Core;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server.Attribute;
using Enums = ralraRex.MetaData.Core.Enums;

namespace ralraRex.Dictionary.Client.Attribute
{
	public class AttributeEditControl : UserControl
	{
		private IATTRIBUTE_BL _bl;
		private List<ATTRIBUTE> _check, _attributes, _changed;
		private List<Guid> _objects;
		private IContainer components;

		public AttributeEditControl()
		{
			this.InitializeComponent();
		}

		public void Prepare(List<Guid> objects, string pluginMnemocode, Enums.EGridPosition gridPosition)
		{
			// The header position uses ATTRIBUTE_BL; any other position uses ATTRIBUTE_4_ITEM_BL.
			if (gridPosition == Enums.EGridPosition.Header)
				this._bl = new ralraRex.Dictionary.Server.ATTRIBUTE_BL();
			else
				this._bl = new ralraRex.Dictionary.Server.ATTRIBUTE_4_ITEM_BL();

			this._objects = objects;
			this._attributes = this._bl.ValuesEdit(this._objects, pluginMnemocode);

			foreach (ATTRIBUTE item in this._attributes)
			{
				if (item.TYPE == "ENUM")
					item.Items = item.GetEnumValues();
			}

			// The clone is the baseline that IsChanged compares live values against.
			this._check = ralraRex.MetaData.Server.ObjectCopier.Clone(this._attributes) as List<ATTRIBUTE>;
		}

		/// <summary>
		/// Reading IsChanged fills _changed first, so nothing is sent when no value differs.
		/// </summary>
		public void Save()
		{
			if (this.IsChanged)
				this._bl.ValuesSave(this._changed, this._objects);
		}

		private void AttributeEditControl_Load(object sender, EventArgs e)
		{
			if (this._attributes == null)
				return;

			// The widest label, in pixels with the control's font, sets every item's label width
			// plus 10.
			int widthLabel = 0;
			int currentWidth;

			foreach (ATTRIBUTE it in this._attributes)
			{
				currentWidth = (int)this.CreateGraphics().MeasureString(it.NAME, this.Font).Width;
				if (currentWidth > widthLabel)
					widthLabel = currentWidth;
			}

			// Each control docked to Top pushes earlier ones down, so the list is reversed to show
			// attributes in their original order. IsChanged matches by ID, so the reordering does
			// not matter there.
			this._attributes.Reverse();

			AttributeItemControl aic;
			foreach (ATTRIBUTE it in this._attributes)
			{
				aic = new AttributeItemControl();
				aic.Item = it;
				aic.DysplayWidth = widthLabel + 10;
				aic.Dock = DockStyle.Top;
				this.Controls.Add(aic);
				aic.Control.DataBindings.Add(new Binding(aic.Property, it, "Value", true, DataSourceUpdateMode.OnPropertyChanged));
				aic.TabIndex = it.SEQUENCE;
			}
		}

		/// <summary>
		/// Rebuilds _changed on every read. For each baseline entry it finds the live attribute
		/// with the same ID whose Value differs, using object.Equals. For example, baseline {1:"a",
		/// 2:"b"} and live {1:"a", 2:"c"} gives _changed = [attribute 2].
		/// </summary>
		public bool IsChanged
		{
			get 
			{
				this._changed = new List<ATTRIBUTE>();
				foreach (ATTRIBUTE check in this._check)
				{
					ATTRIBUTE change = this._attributes.Find(delegate(ATTRIBUTE x)
					{
						return !object.Equals(x.Value, check.Value) && x.ID_ATTRIBUTE == check.ID_ATTRIBUTE;
					});
					if (change != null)
						this._changed.Add(change);
				}

				return this._changed.Count > 0;
			}
		}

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
			this.SuspendLayout();
			// 
			// AttributeEditControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Name = "AttributeEditControl";
			this.Size = new Size(442, 256);
			this.Load += new EventHandler(this.AttributeEditControl_Load);
			this.ResumeLayout(false);
		}
	}
}
