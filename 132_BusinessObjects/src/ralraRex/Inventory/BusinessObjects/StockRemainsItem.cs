/*
 * Holds a lot code, a scaling-ratio code and a remaining quantity for one stock line, and writes
 * them into an XML node for passing on.
 */
using System.Xml;
using ralraRex.Common;

namespace ralraRex.Inventory.BusinessObjects
{
	public class StockRemainsItem
	{
		protected long idLot;
		protected long idScalingRatio;
		protected decimal remains;

		public long IdLot
		{
			get { return idLot; }
			set { idLot = value; }
		}

		public long IdScalingRatio
		{
			get { return idScalingRatio; }
			set { idScalingRatio = value; }
		}

		public decimal Remains
		{
			get { return remains; }
			set { remains = value; }
		}

		/// <summary>
		/// Calls DalcUtils.AddNode once per field, in the fixed order ID_LOT, ID_SCALING_RATIO,
		/// REMAINS, under pNode.
		/// </summary>
		public void ToXml(XmlDocument pDoc, XmlNode pNode)
		{
			DalcUtils.AddNode(pDoc, pNode, "ID_LOT", IdLot);
			DalcUtils.AddNode(pDoc, pNode, "ID_SCALING_RATIO", IdScalingRatio);
			DalcUtils.AddNode(pDoc, pNode, "REMAINS", Remains);
		}
	}


}
