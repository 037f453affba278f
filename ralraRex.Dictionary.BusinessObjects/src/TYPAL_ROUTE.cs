using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Типовой маршрут доставки и контрагенты на нём.
	/// </summary>
	[Serializable]
	public class TYPAL_ROUTE : BusinessObject
	{
		#region Private fields
		private long id_typal_route;
		private Guid id_typal_route_global;
		private string name;
		private List<TYPAL_ROUTE_CONTRACTOR> contractors = new List<TYPAL_ROUTE_CONTRACTOR>();
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_TYPAL_ROUTE
		/// </summary>
		[TableKeyField()]
		public long ID_TYPAL_ROUTE
		{
			get { return id_typal_route; }
			set { id_typal_route = value; }
		}

		/// <summary>
		/// ID_TYPAL_ROUTE_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_TYPAL_ROUTE_GLOBAL
		{
			get { return id_typal_route_global; }
			set { id_typal_route_global = value; }
		}

		/// <summary>
		/// NAME (TypalRouteSelector shows it)
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Contractors
		/// </summary>
		public List<TYPAL_ROUTE_CONTRACTOR> Contractors
		{
			get { return contractors; }
			set { contractors = value; }
		}

		#endregion

		/// <summary>
		/// The element TYPAL_ROUTE with one child element per stored field, named as its property,
		/// and one CONTRACTOR element (its ID_CONTRACTOR) per contractor of the route, in order.
		/// </summary>
		public XElement ToXmlElement()
		{
			return new XElement("TYPAL_ROUTE",
				new XElement("ID_TYPAL_ROUTE", ID_TYPAL_ROUTE),
				new XElement("ID_TYPAL_ROUTE_GLOBAL", ID_TYPAL_ROUTE_GLOBAL),
				new XElement("NAME", NAME ?? string.Empty),
				contractors.ConvertAll(c => new XElement("CONTRACTOR", new XElement("ID_CONTRACTOR", c.ID_CONTRACTOR))));
		}

		/// <summary>
		/// The XML the saving procedure takes: root XML holding the TYPAL_ROUTE element.
		/// </summary>
		public string ToXml()
		{
			return new XDocument(new XElement("XML", ToXmlElement())).ToString();
		}
	}
}
