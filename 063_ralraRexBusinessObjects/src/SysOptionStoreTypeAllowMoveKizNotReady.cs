/*
 * Holds a list of store type Guids and a flag, serialized as XML elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.BusinessObjects
{
	[Serializable]
	[XmlType("XML")]
	public class SysOptionStoreTypeAllowMoveKizNotReady
	{
		/// <summary>
		/// The list has no setter; XmlSerializer fills it by adding items to this instance.
		/// </summary>
		private readonly List<Guid> _list = new List<Guid>();

		[XmlArray("STORE_TYPE_LIST"), XmlArrayItem("STORE_TYPE")]
		public List<Guid> List { get { return _list; } }

		[XmlElement("FORBID_ALL_MOVE_KIZ_NOT_READY")]
		public Boolean ForbidAllMoveKizNotReady { get; set; }

	}
}
