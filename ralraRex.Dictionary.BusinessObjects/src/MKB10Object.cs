using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Код МКБ-10 (диагноз): раздел первого уровня или код второго уровня в разделе
	/// ID_PARENT.
	/// </summary>
	[Serializable]
	public class MKB10Object : BusinessObject, IBusinessObject
	{
		#region Private fields
		private long id_mkb10;
		private int id_parent;
		private int level;
		private string code;
		private string name;
		private DateTime date_deleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_MKB10
		/// </summary>
		[TableKeyField()]
		public long ID_MKB10
		{
			get { return id_mkb10; }
			set { id_mkb10 = value; }
		}

		/// <summary>
		/// ID_PARENT
		/// </summary>
		[TableField()]
		public int ID_PARENT
		{
			get { return id_parent; }
			set { id_parent = value; }
		}

		/// <summary>
		/// LEVEL
		/// </summary>
		[TableField()]
		public int LEVEL
		{
			get { return level; }
			set { level = value; }
		}

		/// <summary>
		/// CODE
		/// </summary>
		[TableField()]
		public string CODE
		{
			get { return code; }
			set { code = value; }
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
		/// DATE_DELETED
		/// </summary>
		[TableField()]
		public DateTime DATE_DELETED
		{
			get { return date_deleted; }
			set { date_deleted = value; }
		}

		#endregion

		public override string PrimaryKey
		{
			get { return "ID_MKB10"; }
		}

		#region IBusinessObject
		public long RowId
		{
			get { return ID_MKB10; }
		}

		/// <summary>
		/// Глобального кода у кода МКБ-10 нет: строку списка находит RowId.
		/// </summary>
		public Guid RowGuid
		{
			get { return Guid.Empty; }
		}

		public string RowText
		{
			get { return NAME; }
		}
		#endregion
	}
}
