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
	/// Причина перемещения.
	/// </summary>
	[Serializable]
	public class MOVEMENT_REASON : BusinessObject
	{
		#region Private fields
		private long id_movement_reason;
		private string name;
		private string reason_procedure;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_MOVEMENT_REASON
		/// </summary>
		[TableKeyField()]
		public long ID_MOVEMENT_REASON
		{
			get { return id_movement_reason; }
			set { id_movement_reason = value; }
		}

		/// <summary>
		/// NAME (the reason selector of the movement form shows it)
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// REASON_PROCEDURE: the stored procedure that picks goods from the sending store's stock for
		/// this reason (the movement form runs it); null - none.
		/// </summary>
		[TableField()]
		public string REASON_PROCEDURE
		{
			get { return reason_procedure; }
			set { reason_procedure = value; }
		}

		#endregion

		/// <summary>
		/// The element MOVEMENT_REASON with one child element per stored field, named as its property.
		/// </summary>
		public XElement ToXmlElement()
		{
			return new XElement("MOVEMENT_REASON",
				new XElement("ID_MOVEMENT_REASON", ID_MOVEMENT_REASON),
				new XElement("NAME", NAME),
				new XElement("REASON_PROCEDURE", REASON_PROCEDURE));
		}

		/// <summary>
		/// The XML the saving procedure takes: root XML holding the MOVEMENT_REASON element.
		/// </summary>
		public string ToXml()
		{
			return new XDocument(new XElement("XML", ToXmlElement())).ToString();
		}
	}
}
