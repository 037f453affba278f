using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.BusinessObjects
{
	/// <summary>
	/// A delivery address of an online-order partner (contractor), a row of
	/// USP_INTERNET_ORDER_ENTITY_LIST's third result set; saved as an ADDR element by
	/// INTERNET_ORDER_ENTITY_BL.Save.
	/// </summary>
	[Serializable]
	public class INTERNET_ORDER_ADDRESS
	{
		public Guid ID_INTERNET_ORDER_ADDRESS_GLOBAL { get; set; }

		public long ID_CONTRACTOR { get; set; }

		public string ADDRESS { get; set; }

		public void ToXml(XmlNode node)
		{
			Utils.AddNode(node, "ID_INTERNET_ORDER_ADDRESS_GLOBAL", ID_INTERNET_ORDER_ADDRESS_GLOBAL);
			Utils.AddNode(node, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(node, "ADDRESS", ADDRESS);
		}
	}
}
