/*
 * Markup-scale items for a goods group (keyed by id) and for a goods kind (keyed by a string) are
 * converted to and from XML nodes. The group item can also be built from a SQL reader row. Every
 * reader returns null rather than an item when its key is empty, so callers can treat null as a
 * row to skip.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System.Xml;
using System.Data.SqlClient;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
	public class GoodsGroupAdpriceScale : ITableEditorItem
	{
		public Guid IdGoodsGroup { get; set; }

		public string GoodsGroupName { get; set; }

		public decimal SupplierAdprice { get; set; }

		/// <summary>
		/// An empty id writes nothing, so the node stays untouched for a blank item.
		/// </summary>
		public void ToXml(XmlNode root, bool refreshName)
		{
			if (IdGoodsGroup == Guid.Empty)
				return;

			Utils.AddNode(root, "IdGoodsGroup", this.IdGoodsGroup);

			// The name is written only when it is non-empty and refreshName is false; otherwise
			// only the id and the markup go out.
			if (!String.IsNullOrEmpty(GoodsGroupName) && !refreshName)
				Utils.AddNode(root, "GoodsGroupName", this.GoodsGroupName);

			Utils.AddNode(root, "SupplierAdprice", SupplierAdprice);
		}

		public static GoodsGroupAdpriceScale FromXml(XmlNode root)
		{
			var id = Utils.GetGuid(root, "IdGoodsGroup");
			
			if (id == Guid.Empty)
				return null;

			var result = new GoodsGroupAdpriceScale()
			{
				IdGoodsGroup = id,
				GoodsGroupName = Utils.GetString(root, "GoodsGroupName"),
				SupplierAdprice = Utils.GetDecimal(root, "SupplierAdprice")
			};

			return result;
		}

		public static GoodsGroupAdpriceScale FromDataReader(SqlDataReader reader)
		{
			// Columns are read by position (0 id, 1 name, 2 markup), so the query's select order
			// must match.
			var id = reader.GetGuid(0);

			if (id == Guid.Empty)
				return null;

			var name = reader.GetString(1);

			// Unlike FromXml, a row here also needs a non-empty name to yield an item.
			if (String.IsNullOrEmpty(name))
				return null;

			var adprice = reader.GetDecimal(2);

			var result = new GoodsGroupAdpriceScale()
			{
				IdGoodsGroup = id,
				GoodsGroupName = name,
				SupplierAdprice = adprice
			};

			return result;
		}
	}

	public class GoodsKindAdpriceScale : ITableEditorItem
	{
		public string GoodsKind { get; set; }

		public decimal SupplierAdprice { get; set; }

		public void ToXml(XmlNode root)
		{
			// Unlike the group item, both nodes are written even when the kind is empty.
			Utils.AddNode(root, "GoodsKind", GoodsKind);
			Utils.AddNode(root, "SupplierAdprice", SupplierAdprice);
		}

		public static GoodsKindAdpriceScale FromXml(XmlNode root)
		{
			var goodsKind = Utils.GetString(root, "GoodsKind");

			if (String.IsNullOrEmpty(goodsKind))
				return null;

			var result = new GoodsKindAdpriceScale()
			{
				GoodsKind = goodsKind,
				SupplierAdprice = Utils.GetDecimal(root, "SupplierAdprice")
			};

			return result;
		}
	}
}
