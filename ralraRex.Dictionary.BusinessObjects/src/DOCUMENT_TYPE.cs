/*
 * Maps a document type row: a long ID_DOCUMENT_TYPE marked as the table key and a NAME column,
 * both plain get/set properties with no checks.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Тип документа.
	/// </summary>
	[Serializable]
	public class DOCUMENT_TYPE : BusinessObject
	{
		#region Private fields
		/// <summary>
		/// Stays 0 until set, since the class has no constructor that assigns it.
		/// </summary>
		private long id_document_type;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_DOCUMENT_TYPE
		/// </summary>
		[TableKeyField()]
		public long ID_DOCUMENT_TYPE
		{
			get { return id_document_type; }
			set { id_document_type = value; }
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
	}
}
