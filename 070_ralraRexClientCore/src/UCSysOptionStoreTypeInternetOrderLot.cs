/*
 * Edits a list of store types that is stored as XML in VALUE through ObjectXmlSerializer, using
 * one multi-select picker. Object2Control parses VALUE into a StoreTypeInternetOrderLot, and if
 * anything fails it uses an empty one. Control2Object copies the picked rows into a new object and
 * writes the serialized document's InnerXml. A ValuesListChanged handler, attached after
 * InitializeComponent, stops the list from becoming empty by putting the MAIN store type back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core
{
	public class UCSysOptionStoreTypeInternetOrderLot : UserControl, ISysOptionEditor
	{
		private IContainer components = null;

		private MetaData.Client.UCPluginMultiSelect storeTypes;

		public UserControl Control
		{
			get
			{
				return this;
			}
		}

		public UCSysOptionStoreTypeInternetOrderLot()
		{
			this.InitializeComponent();
			this.storeTypes.ValuesListChanged += this.storeTypes_ValuesListChanged;
		}

		public void Control2Object(SYS_OPTION item)
		{
			StoreTypeInternetOrderLot storeTypeInternetOrderLot = new StoreTypeInternetOrderLot();
			foreach (DataRowItem dataRowItem in this.storeTypes.Items)
			{
				storeTypeInternetOrderLot.Types.Add(dataRowItem);
			}
			// InnerXml of the whole document is the full XML text, which Object2Control later
			// reads back with LoadXml.
			item.VALUE = ObjectXmlSerializer.ToXml(storeTypeInternetOrderLot).InnerXml;
		}

		public void Object2Control(SYS_OPTION item)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// A null resolver stops LoadXml from fetching external DTDs or entities.
			xmlDocument.XmlResolver = null;
			StoreTypeInternetOrderLot storeTypeInternetOrderLot;
			try
			{
				xmlDocument.LoadXml(item.VALUE);
				storeTypeInternetOrderLot = (StoreTypeInternetOrderLot)ObjectXmlSerializer.FromXml(xmlDocument, typeof(StoreTypeInternetOrderLot));
			}
			catch
			{
				// A malformed VALUE, or a failure while converting it, leaves the picker with no
				// preloaded rows instead of raising an error.
				storeTypeInternetOrderLot = new StoreTypeInternetOrderLot();
			}
			foreach (DataRowItem storeType in storeTypeInternetOrderLot.Types)
			{
				this.storeTypes.AddRowItem(storeType);
			}
		}

		private void storeTypes_ValuesListChanged()
		{
			// When the last row is removed, a message is shown and the MAIN store type is added
			// back, so the list keeps at least one entry.
			if (this.storeTypes.Items.Count == 0)
			{
				MessageBox.Show("Тип склада MAIN нельзя удалить");
				this.storeTypes.Items.Add(CommonEx.StockFilter.New.StoreTypeFilter.GetStoreType("MAIN"));
			}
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
			this.storeTypes = new MetaData.Client.UCPluginMultiSelect();
			this.SuspendLayout();
			this.storeTypes.AllowSaveState = false;
			this.storeTypes.Caption = "Типы складов";
			this.storeTypes.Location = new Point(22, 15);
			this.storeTypes.Mnemocode = "STORE_TYPE";
			this.storeTypes.MultiSelect = true;
			this.storeTypes.Name = "storeTypes";
			this.storeTypes.Pinnable = true;
			this.storeTypes.Size = new Size(384, 103);
			this.storeTypes.TabIndex = 2;
			this.storeTypes.TabStop = false;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.storeTypes);
			this.Name = "UCSysOptionStoreTypeInternetOrderLot";
			this.Size = new Size(487, 245);
			this.ResumeLayout(false);
		}
	}
}
