using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Группа классификатора АТС (дерево до трёх уровней).
	/// </summary>
	[Serializable]
	public class ATS_CLASSIFIER : BusinessObject
	{
		#region Private fields
		private long idatsclassifier;
		private long idparent;
		private byte level;
		private string mnemocode;
		private string name;
		private DateTime datedeleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// IdAtsClassifier
		/// </summary>
		[TableKeyField()]
		public long IdAtsClassifier
		{
			get { return idatsclassifier; }
			set { idatsclassifier = value; }
		}

		/// <summary>
		/// IdParent
		/// </summary>
		[TableField()]
		public long IdParent
		{
			get { return idparent; }
			set { idparent = value; }
		}

		/// <summary>
		/// Level
		/// </summary>
		[TableField()]
		public byte Level
		{
			get { return level; }
			set { level = value; }
		}

		/// <summary>
		/// Mnemocode
		/// </summary>
		[TableField()]
		public string Mnemocode
		{
			get { return mnemocode; }
			set { mnemocode = value; }
		}

		/// <summary>
		/// Name
		/// </summary>
		[TableField()]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// DateDeleted
		/// </summary>
		[TableField()]
		public DateTime DateDeleted
		{
			get { return datedeleted; }
			set { datedeleted = value; }
		}

		#endregion


		public override string PrimaryKey
		{
			get { return "IdAtsClassifier"; }
		}

		public ATS_CLASSIFIER()
		{
		}

		/// <summary>
		/// A copy of the group, for editing without touching the original.
		/// </summary>
		public ATS_CLASSIFIER(ATS_CLASSIFIER group)
		{
			IdAtsClassifier = group.IdAtsClassifier;
			IdParent = group.IdParent;
			Level = group.Level;
			Mnemocode = group.Mnemocode;
			Name = group.Name;
			DateDeleted = group.DateDeleted;
		}
	}
}
