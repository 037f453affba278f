using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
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
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_OKDP
		/// </summary>
		[TableKeyField()]
		public int ID_OKDP
		{
			get { return id_okdp; }
			set { id_okdp = value; }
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

		#endregion

		public override string PrimaryKey
		{
			get { return "ID_OKDP"; }
		}
	}
}
