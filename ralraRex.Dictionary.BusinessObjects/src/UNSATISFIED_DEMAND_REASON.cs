/*
 * Maps one reason for unmet demand: a numeric key, a global Guid, the reason text and a deletion
 * date. ToXmlElement renders those four values as an XElement with one child per value.
 */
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
	/// Причина неудовлетворённого спроса.
	/// </summary>
	[Serializable]
	public class UNSATISFIED_DEMAND_REASON : BusinessObject
	{
		#region Private fields
		private long id_unsatisfied_demand_reason;
		private Guid id_unsatisfied_demand_reason_global;
		private string reason;
		private DateTime date_deleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_UNSATISFIED_DEMAND_REASON
		/// </summary>
		[TableKeyField()]
		public long ID_UNSATISFIED_DEMAND_REASON
		{
			get { return id_unsatisfied_demand_reason; }
			set { id_unsatisfied_demand_reason = value; }
		}

		/// <summary>
		/// ID_UNSATISFIED_DEMAND_REASON_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_UNSATISFIED_DEMAND_REASON_GLOBAL
		{
			get { return id_unsatisfied_demand_reason_global; }
			set { id_unsatisfied_demand_reason_global = value; }
		}

		/// <summary>
		/// REASON
		/// </summary>
		[TableField()]
		public string REASON
		{
			get { return reason; }
			set { reason = value; }
		}

		/// <summary>
		/// DATE_DELETED
		/// </summary>
		[TableField()]
		public DateTime DATE_DELETED
		{
			get { return date_deleted; }
			set { date_deleted = value; }
		}

		#endregion

		/// <summary>
		/// The element UNSATISFIED_DEMAND_REASON with one child element per stored field, named as its property.
		/// </summary>
		public XElement ToXmlElement()
		{
			// Two substitutions keep the output usable. A null REASON is written as an empty
			// element. An unset DATE_DELETED, which is DateTime.MinValue, is written as
			// SqlDateTime.MinValue, the earliest value SQL Server's datetime type can hold,
			// because DateTime.MinValue lies outside that range. Any other date and both ids are
			// written as they are.
			return new XElement("UNSATISFIED_DEMAND_REASON",
				new XElement("ID_UNSATISFIED_DEMAND_REASON", ID_UNSATISFIED_DEMAND_REASON),
				new XElement("ID_UNSATISFIED_DEMAND_REASON_GLOBAL", ID_UNSATISFIED_DEMAND_REASON_GLOBAL),
				new XElement("REASON", REASON ?? string.Empty),
				new XElement("DATE_DELETED", DATE_DELETED == DateTime.MinValue ? (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue : DATE_DELETED));
		}
	}
}
