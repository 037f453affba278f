using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.BusinessObjects
{
	/// <summary>
	/// A discount program applied to the online orders of a partner (contractor), a row of
	/// USP_INTERNET_ORDER_ENTITY_LIST's second result set; saved as a DP element by
	/// INTERNET_ORDER_ENTITY_BL.Save.
	/// </summary>
	[Serializable]
	public class INTERNET_ORDER_DP
	{
		public Guid ID_INTERNET_ORDER_DP_GLOBAL { get; set; }

		public Guid ID_DISCOUNT2_PROGRAM_GLOBAL { get; set; }

		/// <summary>
		/// The discount program's name.
		/// </summary>
		public string NAME { get; set; }

		public void ToXml(XmlNode node)
		{
			Utils.AddNode(node, "ID_INTERNET_ORDER_DP_GLOBAL", ID_INTERNET_ORDER_DP_GLOBAL);
			Utils.AddNode(node, "ID_DISCOUNT2_PROGRAM_GLOBAL", ID_DISCOUNT2_PROGRAM_GLOBAL);
			Utils.AddNode(node, "NAME", NAME);
		}
	}
}
