/*
 * Maps one OKDP code row: an int key ID_OKDP, a NAME and an int ID_PARENT, each also tagged with
 * XmlProperty under its own name. PrimaryKey names ID_OKDP.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Код ОКДП.
	/// </summary>
	[Serializable]
	public class OKDPObject : BusinessObject
	{
		#region Private fields
		private int id_okdp;
		private string name;
		/// <summary>
		/// Has the same int type as ID_OKDP and GOODS.ID_OKDP, and a new object starts with 0.
		/// </summary>
		private int id_parent;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_OKDP
		/// </summary>
		[TableKeyField()]
		[XmlProperty("ID_OKDP")]
		public int ID_OKDP
		{
			get { return id_okdp; }
			set { id_okdp = value; }
		}

		/// <summary>
		/// NAME
		/// </summary>
		[TableField()]
		[XmlProperty("NAME")]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// ID_PARENT - группа дерева ОКДП, в которой стоит запись
		/// </summary>
		[TableField()]
		[XmlProperty("ID_PARENT")]
		public int ID_PARENT
		{
			get { return id_parent; }
			set { id_parent = value; }
		}

		#endregion

		/// <summary>
		/// Returns the key column name, spelled the same as the TableKeyField property ID_OKDP.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_OKDP"; }
		}
	}
}
