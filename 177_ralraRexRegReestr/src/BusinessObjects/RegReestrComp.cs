/*
 * Holds rows that match goods, producer and trade name to a register entry, read from a query
 * result. REG_REESTR_COMPMapping resolves the column ordinals once from a reader. FromDataReader
 * then uses those ordinals to fill an instance from the current row, with conversion done by
 * ImportUtils.
 */
using System;
using System.Collections.Generic;
using System.Data;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base;

namespace ralraRex.RegReestr.BusinessObjects
{
	#region REG_REESTR

	public class REG_REESTR_COMP : ITableEditorItem, IBusinessObject
	{
		string code;
		long id_goods;
		string goods;
		long id_producer;
		string producer;
		bool important;
		long id_trade_name;
		string trade_name;
		Guid id_reg_reestr;
		string reg_reestr;
		string barcode;

		public string CODE
		{
			get { return this.code; }
			set { this.code = value; }
		}

		public long ID_GOODS
		{
			get { return this.id_goods; }
			set { this.id_goods = value; }
		}

		public string GOODS
		{
			get { return this.goods; }
			set { this.goods = value; }
		}

		public long ID_PRODUCER
		{
			get { return this.id_producer; }
			set { this.id_producer = value; }
		}

		public string PRODUCER
		{
			get { return this.producer; }
			set { this.producer = value; }
		}

		public bool IMPORTANT
		{
			get { return this.important; }
			set { this.important = value; }
		}

		public long ID_TRADE_NAME
		{
			get { return this.id_trade_name; }
			set { this.id_trade_name = value; }
		}

		public string TRADE_NAME
		{
			get { return this.trade_name; }
			set { this.trade_name = value; }
		}

		public Guid ID_REG_REESTR
		{
			get { return this.id_reg_reestr; }
			set { this.id_reg_reestr = value; }
		}

		public string REG_REESTR
		{
			get { return this.reg_reestr; }
			set { this.reg_reestr = value; }
		}

		public string BARCODE
		{
			get { return this.barcode; }
			set { this.barcode = value; }
		}

		/// <summary>
		/// The reader must be positioned on a row. barcode is not read here and keeps its current
		/// value.
		/// </summary>
		public void FromDataReader(IDataReader reader, REG_REESTR_COMPMapping map)
		{
			this.code = map.GetString(reader, "code");
			this.id_goods = map.GetLong(reader, "id_goods");
			this.goods = map.GetString(reader, "goods");
			this.id_producer = map.GetLong(reader, "id_producer");
			this.producer = map.GetString(reader, "producer");
			this.important = map.GetBool(reader, "important");
			this.id_trade_name = map.GetLong(reader, "id_trade_name");
			this.trade_name = map.GetString(reader, "trade_name");
			this.id_reg_reestr = map.GetGuid(reader, "id_reg_reestr");
			this.reg_reestr = map.GetString(reader, "reg_reestr");
		}

		#region IBusinessObject Members

		/// <summary>
		/// Rows are identified by ID_GOODS; RowGuid is always empty.
		/// </summary>
		public  Guid RowGuid
		{
			get { return Guid.Empty; }
		}

		public  long RowId
		{
			get { return ID_GOODS; }
		}

		public string RowText
		{
			get { return GOODS; }
		}

		/// <summary>
		/// Copies ten fields; barcode is left unchanged on the target.
		/// </summary>
		public void CopyTo(REG_REESTR_COMP comp)
		{
			comp.code = this.code;
			comp.id_goods = this.id_goods;
			comp.goods = this.goods;
			comp.id_producer = this.id_producer;
			comp.producer = this.producer;
			comp.important = this.important;
			comp.id_trade_name = this.id_trade_name;
			comp.trade_name = this.trade_name;
			comp.id_reg_reestr = this.id_reg_reestr;
			comp.reg_reestr = this.reg_reestr;
		}
		#endregion
	}
	#endregion

	public class REG_REESTR_COMPMapping
	{
		private Dictionary<string, int> map = new Dictionary<string, int>();

		/// <summary>
		/// Ordinals are resolved once for ten fixed column names, so each row read skips the name
		/// lookup. The reader must expose all ten columns, or GetOrdinal fails here.
		/// </summary>
		public REG_REESTR_COMPMapping(IDataReader reader)
		{
			map.Add("code", reader.GetOrdinal("code"));
			map.Add("id_goods", reader.GetOrdinal("id_goods"));
			map.Add("goods", reader.GetOrdinal("goods"));
			map.Add("id_producer", reader.GetOrdinal("id_producer"));
			map.Add("producer", reader.GetOrdinal("producer"));
			map.Add("important", reader.GetOrdinal("important"));
			map.Add("id_trade_name", reader.GetOrdinal("id_trade_name"));
			map.Add("trade_name", reader.GetOrdinal("trade_name"));
			map.Add("id_reg_reestr", reader.GetOrdinal("id_reg_reestr"));
			map.Add("reg_reestr", reader.GetOrdinal("reg_reestr"));
		}

		public string GetString(IDataReader reader, string key)
		{
			// Map keys are stored in lower case, so "ID_GOODS" finds the same column as
			// "id_goods"; an unknown name returns the type's default.
			key = key.ToLower();
			if (map.ContainsKey(key))
				return ImportUtils.GetString(reader[map[key]]);
			return null;
		}

		public long GetLong(IDataReader reader, string key)
		{
			key = key.ToLower();
			if (map.ContainsKey(key))
				return ImportUtils.GetLong(reader[map[key]]);
			return 0;
		}

		public bool GetBool(IDataReader reader, string key)
		{
			key = key.ToLower();
			if (map.ContainsKey(key))
				return ImportUtils.GetBool(reader[map[key]]);
			return false;
		}

		public Guid GetGuid(IDataReader reader, string key)
		{
			key = key.ToLower();
			if (map.ContainsKey(key))
				return ImportUtils.GetGuid(reader[map[key]]);
			return Guid.Empty;
		}
	}
}
