using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects.VisiterCounter
{
	/// <summary>
	/// Показания счётчика посетителей аптеки.
	/// </summary>
	[Serializable]
	public class VISITER_COUNTER : BusinessObject
	{
		#region Private fields
		private long id_visiter_counter;
		private Guid id_visiter_counter_global;
		private string name;
		private Guid id_contractor_global;
		private string ext_setting;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_VISITER_COUNTER
		/// </summary>
		[TableKeyField()]
		public long ID_VISITER_COUNTER
		{
			get { return id_visiter_counter; }
			set { id_visiter_counter = value; }
		}

		/// <summary>
		/// ID_VISITER_COUNTER_GLOBAL (по нему счётчик загружается, удаляется и реплицируется)
		/// </summary>
		[TableField()]
		public Guid ID_VISITER_COUNTER_GLOBAL
		{
			get { return id_visiter_counter_global; }
			set { id_visiter_counter_global = value; }
		}

		/// <summary>
		/// NAME
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR_GLOBAL - аптека счётчика (по ней USP_VISITER_COUNTER_LIST отбирает счётчики)
		/// </summary>
		[TableField()]
		public Guid ID_CONTRACTOR_GLOBAL
		{
			get { return id_contractor_global; }
			set { id_contractor_global = value; }
		}

		/// <summary>
		/// EXT_SETTING - настройки счётчика (XML, реплицируется как есть)
		/// </summary>
		[TableField()]
		public string EXT_SETTING
		{
			get { return ext_setting; }
			set { ext_setting = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_VISITER_COUNTER", ID_VISITER_COUNTER);
			Utils.AddNode(root, "ID_VISITER_COUNTER_GLOBAL", ID_VISITER_COUNTER_GLOBAL);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "ID_CONTRACTOR_GLOBAL", ID_CONTRACTOR_GLOBAL);
			Utils.AddNode(root, "EXT_SETTING", EXT_SETTING);
		}
	}
}
