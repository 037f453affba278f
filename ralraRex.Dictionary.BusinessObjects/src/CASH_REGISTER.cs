using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Касса (ККМ) аптеки, её настройки синхронизации и склады, с которых она продаёт.
	/// </summary>
	[Serializable]
	public class CASH_REGISTER : BusinessObject
	{
		#region Private fields
		private long id_cash_register;
		private Guid id_cash_register_global;
		private int sync_frequency;
		private int sync_entity_bit_map;
		private string ext_setting;
		private List<CASH_REGISTER_2_STORE> store_list = new List<CASH_REGISTER_2_STORE>();
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CASH_REGISTER
		/// </summary>
		[TableKeyField()]
		public long ID_CASH_REGISTER
		{
			get { return id_cash_register; }
			set { id_cash_register = value; }
		}

		/// <summary>
		/// ID_CASH_REGISTER_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_CASH_REGISTER_GLOBAL
		{
			get { return id_cash_register_global; }
			set { id_cash_register_global = value; }
		}

		/// <summary>
		/// SYNC_FREQUENCY
		/// </summary>
		[TableField()]
		public int SYNC_FREQUENCY
		{
			get { return sync_frequency; }
			set { sync_frequency = value; }
		}

		/// <summary>
		/// SYNC_ENTITY_BIT_MAP
		/// </summary>
		[TableField()]
		public int SYNC_ENTITY_BIT_MAP
		{
			get { return sync_entity_bit_map; }
			set { sync_entity_bit_map = value; }
		}

		/// <summary>
		/// EXT_SETTING
		/// </summary>
		[TableField()]
		public string EXT_SETTING
		{
			get { return ext_setting; }
			set { ext_setting = value; }
		}

		/// <summary>
		/// STORE_LIST
		/// </summary>
		public List<CASH_REGISTER_2_STORE> STORE_LIST
		{
			get { return store_list; }
			set { store_list = value; }
		}

		#endregion

		/// <summary>
		/// Writes the register's settings fields as child nodes of root, named as their properties.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_CASH_REGISTER", ID_CASH_REGISTER);
			Utils.AddNode(root, "SYNC_FREQUENCY", SYNC_FREQUENCY);
			Utils.AddNode(root, "SYNC_ENTITY_BIT_MAP", SYNC_ENTITY_BIT_MAP);
			Utils.AddNode(root, "EXT_SETTING", EXT_SETTING);
		}
	}
}
