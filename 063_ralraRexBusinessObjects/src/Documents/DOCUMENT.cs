/*
 * A document header built from one IDataRecord by column name, with its columns exposed as
 * MapData-annotated properties. It also carries display-only names and an optional list of
 * DOCUMENT_ITEM positions. The IDataRecord constructor fills every field in one pass. ID_DOCUMENT
 * is the key-marked property and matches the PrimaryKey override. Positions stays null until
 * AddPosition or the setter supplies a list, and AddPosition creates the ArrayList on its first
 * call.
 */
using System;
using System.Collections;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.BusinessObjects.Documents
{
	/// <summary>
	/// Документ.
	/// </summary>
	[Serializable]
	public class  DOCUMENT : BusinessObject
	{
		#region Fields
		protected long			idDocument;
		protected DateTime		dateCreated;
		protected DateTime		dateModified;
		protected string			comment;
		protected long			idDocumentType;
		protected long			idFolder;
		protected long			idStore;
		protected long            idUserData;
		protected long 			idDocumentState;

		protected string			docNum;
		protected string			nameDocumentType;
		protected string			nameUserDataCreator;
		protected string			stateMnemocode;
		protected string			stateDescription;
		protected Guid			idDocumentGlobal;

		/// <summary>
		/// Holds DOCUMENT_ITEM objects; it is null on a freshly built document until AddPosition or
		/// the Positions setter fills it.
		/// </summary>
		protected IList	positions;
		#endregion
		
		#region Constructors

		public DOCUMENT()
		{
		}

		public DOCUMENT(IDataRecord rec)
		{
			idDocument = DalcUtils.GetLong(rec,"ID_DOCUMENT");
			dateCreated = DalcUtils.GetDateTime(rec,"DATE");
			dateModified = DalcUtils.GetDateTime(rec,"DATE_MODIFIED");
			comment = DalcUtils.GetString(rec,"COMMENT");
			idDocumentType = DalcUtils.GetLong(rec,"ID_DOCUMENT_TYPE");
			idFolder = DalcUtils.GetLong(rec,"ID_FOLDER");
			idStore = DalcUtils.GetLong(rec,"ID_STORE");
			idUserData = DalcUtils.GetLong(rec,"ID_USER_DATA");
			idDocumentState = DalcUtils.GetLong(rec, "ID_DOCUMENT_STATE");
			docNum = DalcUtils.GetString(rec,"MNEMOCODE");
			nameDocumentType = DalcUtils.GetString(rec,"DOCUMENT_TYPE_NAME");
			nameUserDataCreator = DalcUtils.GetString(rec,"USER_DATA_NAME");
			stateMnemocode = DalcUtils.GetString(rec,"DOCUMENT_STATE_MNEMOCODE");
			stateDescription = DalcUtils.GetString(rec,"DOCUMENT_STATE_DESCRIPTION");
			// Guid's string constructor needs GUID-formatted text; text in any other form makes
			// construction fail with an exception instead of leaving an empty id.
			idDocumentGlobal = new Guid(DalcUtils.GetString(rec,"ID_DOCUMENT_GLOBAL"));
		}
	 
		#endregion Constructors

		#region Mapping Properties
		[MapData(DbType.Int64, PrimaryKey=true)]
		public long ID_DOCUMENT
		{
			get {return this.idDocument;}
			set {this.idDocument = value;}
		}

		[MapData(DbType.Guid)]
		public Guid ID_DOCUMENT_GLOBAL
		{
			get {return this.idDocumentGlobal;}
			set {this.idDocumentGlobal = value;}
		}

		[MapData(DbType.DateTime)]
		public DateTime DATE
		{
			get {return this.dateCreated;}
			set {this.dateCreated = value;}
		}

		[MapData(DbType.DateTime, 8, true )]
		public DateTime DATE_MODIFIED
		{
			get {return this.dateModified;}
			set {this.dateModified = value;}
		}

		[MapData(DbType.String, 100, true)]
		public string COMMENT
		{
			get {return this.comment;}
			set {this.comment = value;}
		}

		[MapData(DbType.Int64)]
		public long ID_DOCUMENT_TYPE
		{
			get {return this.idDocumentType;}
			set {this.idDocumentType = value;}
		}

		[MapData(DbType.Int64)]
		public long ID_FOLDER
		{
			get {return this.idFolder;}
			set {this.idFolder = value;}
		}

		[MapData(DbType.Int64)]
		public long ID_STORE
		{
			get {return this.idStore;}
			set {this.idStore = value;}
		}

		[MapData(DbType.Int64)]
		public long ID_USER_DATA
		{
			get {return this.idUserData;}
			set {this.idUserData = value;}
		}

		[MapData(DbType.Int64)]
		public long ID_DOCUMENT_STATE
		{
			get {return this.idDocumentState;}
			set {this.idDocumentState = value;}
		}

		[MapData(DbType.String, 40, true)]
		public string MNEMOCODE
		{
			get 
			{
				// When no number is set, each read returns a new random GUID string, so two reads
				// differ and docNum itself stays null or empty.
				if ( docNum == null || docNum == String.Empty )
					return Guid.NewGuid().ToString();
				return this.docNum;
			}
			set {this.docNum = value;}
		}
		#endregion

		#region Properties
		public string NAME_DOCUMENT
		{
			// Built on each read, e.g. type name "Приход" and id 42 give "Приход №42 от " plus the
			// short date in the current culture; a null type name counts as empty text.
			get { return nameDocumentType + " №"+idDocument+" от "+dateCreated.ToShortDateString();}
		}
		public string NAME_DOCUMENT_TYPE
		{
			get { return this.nameDocumentType;}
			set { this.nameDocumentType = value;}
		}

		public string NAME_USER_CREATOR
		{
			get { return this.nameUserDataCreator;}
			set { this.nameUserDataCreator = value;}
		}

		public string STATE_MNEMOCODE
		{
			get { return this.stateMnemocode;}
			set { this.stateMnemocode = value;}
		}

		public string STATE_DESCRIPTION
		{
			get { return this.stateDescription;}
			set { this.stateDescription = value;}
		}

		/// <summary>
		/// Returns the column name of the property marked PrimaryKey=true, so the two must be
		/// renamed together.
		/// </summary>
		public override string PrimaryKey 
		{ 
			get
			{
				return "ID_DOCUMENT";
			}
		}
	
		/// <summary>
		/// May return null; callers reading it before any AddPosition must check.
		/// </summary>
		public IList Positions 
		{
			get { return this.positions; }
			set { this.positions = value; }
		}
		#endregion

		public void AddPosition(DOCUMENT_ITEM item)
		{
			// Creates the list lazily, so a document with no positions keeps Positions null.
			if (this.positions == null)
			{
				this.positions = new ArrayList();
			}

			// Does no duplicate check, so adding the same item twice stores it twice.
			this.positions.Add(item);
		}
	}
}
