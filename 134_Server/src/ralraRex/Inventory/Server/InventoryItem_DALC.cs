/*
 * Data access for inventory items, built on INVENTORY_ITEM and MV_INVENTORY_ITEM. UpdateItems
 * turns a list of items into one XML document with PackItemsToXml. It passes that XML and the
 * document id to the USP_UPDATE_INVENTORY_ITEMS stored procedure inside a transaction opened on
 * DbProvider. It commits on success and rolls back on failure.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Xml;

using ralraRex.Common.Exceptions;
using ralraRex.Common;
using ralraRex.Inventory.BusinessObjects;
using System.Globalization;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Server
{
	class InventoryItem_DALC : DALCBase
	{
		/// <summary>
		/// Fixed en-US number format, so decimal values are written with a dot separator whatever
		/// the server culture is, e.g. 12.5 rather than 12,5.
		/// </summary>
		private NumberFormatInfo numberInfo = new CultureInfo("en-US").NumberFormat;

		public InventoryItem_DALC() : base(typeof(InventoryItem), "INVENTORY_ITEM", "MV_INVENTORY_ITEM")
		{
			mapper = new GoodMapper();
		}

		internal void UpdateItems(long documentId, IList items)
		{
			DbProvider.BeginTransaction();
			SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_UPDATE_INVENTORY_ITEMS");
			try
			{
				DalcUtils.AddParameterIn(cmd, "@id_document", System.Data.SqlDbType.BigInt, documentId);
				// The whole item list goes as one NText XML string, so a single procedure call
				// receives every row.
				DalcUtils.AddParameterIn(cmd, "@xmlData", System.Data.SqlDbType.NText, PackItemsToXml(items).OuterXml);
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
				DbProvider.CommitTransaction();
			}
			catch
			{
				// A failure while adding parameters, building the XML or executing rolls back the
				// transaction, and the original exception is rethrown.
				DbProvider.RollBackTransaction();
				throw;
			}
		}

		private static XmlAttribute CreateAttribute(XmlDocument doc, string attributeName, string attributeValue)
		{
			XmlAttribute attribute = doc.CreateAttribute(attributeName);
			attribute.Value = attributeValue;
			return attribute;
		}

		/// <summary>
		/// Builds a &lt;rows&gt; root with one &lt;row&gt; element per item, storing each item
		/// field as a string attribute.
		/// </summary>
		private XmlDocument PackItemsToXml(IList itemsList)
		{
			XmlDocument doc = new XmlDocument();
			// Declaration with version 1.0 and empty encoding and standalone values.
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", String.Empty, String.Empty));
			XmlElement rows = doc.CreateElement("rows");
			foreach (InventoryItem item in itemsList)
			{
				XmlElement row = doc.CreateElement("row");
				row.Attributes.Append(CreateAttribute(doc, "ID", item.IdInventoryItem.ToString()));
				row.Attributes.Append(CreateAttribute(doc, "ID_INVENTORY", item.IdInventory.ToString()));
				row.Attributes.Append(CreateAttribute(doc, "HAS_LOT", item.HasLot ? "1" : "0"));
				// Optional ids equal to 0 are left out entirely rather than written as 0. ID,
				// ID_INVENTORY, the flags, quantities and prices are always written.
				if (item.IdLot != 0) row.Attributes.Append(CreateAttribute(doc, "ID_LOT", item.IdLot.ToString()));
				if (item.IdScalingRatio != 0) row.Attributes.Append(CreateAttribute(doc, "ID_SCALING_RATIO", item.IdScalingRatio.ToString()));
				// Quantities use numberInfo, so like the prices their format does not follow the
				// current culture.
				row.Attributes.Append(CreateAttribute(doc, "QUANTITY", item.Quantity.ToString(numberInfo)));
				row.Attributes.Append(CreateAttribute(doc, "QUANTITY_STORE", item.QuantityStore.ToString(numberInfo)));
				if (item.IdGoods != 0) row.Attributes.Append(CreateAttribute(doc, "ID_GOODS", item.IdGoods.ToString()));
				if (item.IdSupplier != 0) row.Attributes.Append(CreateAttribute(doc, "ID_SUPPLIER", item.IdSupplier.ToString()));
				row.Attributes.Append(CreateAttribute(doc, "HAS_SERIES", item.HasSeries ? "1" : "0"));
				if (item.IdSeries != 0) row.Attributes.Append(CreateAttribute(doc, "ID_SERIES", item.IdSeries.ToString()));
				// A null series number produces no SERIES_NUMBER attribute.
				if (item.SeriesNumber != null) row.Attributes.Append(CreateAttribute(doc, "SERIES_NUMBER", item.SeriesNumber.ToString()));
				// DateTime.MinValue marks an unset date, so no BEST_BEFORE attribute is written.
				// Other dates are formatted by Utils.SqlDate.
				if (item.BestBefore != DateTime.MinValue) row.Attributes.Append(CreateAttribute(doc, "BEST_BEFORE", Utils.SqlDate(item.BestBefore)));
				row.Attributes.Append(CreateAttribute(doc, "RETAIL_PRICE", item.RetailPrice.ToString(numberInfo)));
				row.Attributes.Append(CreateAttribute(doc, "SUPPLIER_PRICE", item.SupplierPrice.ToString(numberInfo)));
				if (item.IdTaxTypeRetail != 0) row.Attributes.Append(CreateAttribute(doc, "ID_TAX_TYPE_RETAIL", item.IdTaxTypeRetail.ToString()));
				if (item.IdTaxTypeSupplier != 0) row.Attributes.Append(CreateAttribute(doc, "ID_TAX_TYPE_SUPPLIER", item.IdTaxTypeSupplier.ToString()));

				rows.AppendChild(row);
			}
			// The root is appended after all rows are built, so an empty list yields an empty
			// <rows/> element.
			doc.AppendChild(rows);
			return doc;
		}
	}
}
