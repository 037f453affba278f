/*
 * A disassembly act header that loads from a DataRow and exports itself and its item lines to XML.
 * It also plugs into the document framework through DocumentBusinessObject overrides.
 * ToXml(XmlDocument) builds an xml element with header and detail children. It fills header
 * through ToXml(doc, node) and writes one row per ACT_OF_DISASSEMBLING_ITEM in Items. The document
 * state is kept only as a mnemocode string, and DocumentState converts it to and from
 * EDocumentState on every access. The framework-facing members map onto this act's own data: Code
 * is MNEMOCODE, ObjectId is the act id, TableData is a fixed 6 and storesAffected is the single
 * ID_STORE.
 */
using System;
using System.Xml;
using System.Data;
using System.Collections;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.BusinessObjects.Documents.DesassemblyAct;

namespace ralraRex.BusinessObjects.Documents.DesassemblyAct
{
	/// <summary>
	/// Документ
	/// </summary>
	[Serializable]
	public class ACT_OF_DISASSEMBLING : DocumentBusinessObject
	{
		#region Fields
	
		protected	long				idActDisassembling;
		protected	long				idTableData;
		protected	DateTime			date;
		protected	DateTime			dateModified;
		protected	DateTime			dateModifiedState;
		protected	string				comment;
		protected	string				mnemocode;
		protected	long				idDocumentType;
		protected	long				idStore;
		protected	long				idUserData;
		protected	string				documentState;
		protected	long				idFolder;
		protected	decimal				amount;
		protected	decimal				amountVat;

		/// <summary>
		/// The constructor does not load these two fields, ToXml does not export them, and they
		/// carry no mapping attribute, so they hold only what callers assign.
		/// </summary>
		protected long  idDocumentBase;
		protected long	idTableDataBase;

		/// <summary>
		/// Stays null until Items is assigned; the XML export treats null and empty alike.
		/// </summary>
		protected		IList	items;
		#endregion

		#region Constructors
		
		public ACT_OF_DISASSEMBLING()
		{

		}

		public ACT_OF_DISASSEMBLING(DataRow row)
		{
			// The column and XML node are named ID_ACT_DISASSEMBLING while the property is
			// ID_ACT_OF_DISASSEMBLING, so a rename must touch the constructor, ToXml and the
			// property together.
			this.ID_ACT_OF_DISASSEMBLING = DalcUtils.GetLong(row,"ID_ACT_DISASSEMBLING");
			this.ID_TABLE_DATA = DalcUtils.GetLong(row,"ID_TABLE_DATA");
			this.DATE = DalcUtils.GetDateTime(row,"DATE");
			this.DATE_MODIFIED = DalcUtils.GetDateTime(row,"DATE_MODIFIED");
			this.DATE_MODIFIED_STATE = DalcUtils.GetDateTime(row,"DATE_MODIFIED_STATE");
			this.COMMENT = DalcUtils.GetString(row,"COMMENT");
			this.MNEMOCODE = DalcUtils.GetString(row,"MNEMOCODE");
			this.ID_DOCUMENT_TYPE = DalcUtils.GetLong(row,"ID_DOCUMENT_TYPE");
			this.ID_STORE = DalcUtils.GetLong(row,"ID_STORE");
			this.ID_USER_DATA = DalcUtils.GetLong(row,"ID_USER_DATA");
			this.DOCUMENT_STATE = DalcUtils.GetString(row,"DOCUMENT_STATE");
			this.ID_FOLDER = DalcUtils.GetLong(row,"ID_FOLDER");
			this.AMOUNT = DalcUtils.GetDecimal( row, "AMOUNT" );
			this.AMOUNT_VAT = DalcUtils.GetDecimal( row, "AMOUNT_VAT" );
	
		}
		#endregion Constructors

		#region Export XML
		/// <summary>
		/// Writes every header field unconditionally, including zero ids and amounts, in the same
		/// order the constructor reads them.
		/// </summary>
		public void ToXml( XmlDocument doc, XmlNode root )
		{
			DalcUtils.AddNode( doc, root,"ID_ACT_DISASSEMBLING", ID_ACT_OF_DISASSEMBLING );
			DalcUtils.AddNode( doc, root,"ID_TABLE_DATA", ID_TABLE_DATA );
			DalcUtils.AddNode( doc, root,"DATE", DATE );
			DalcUtils.AddNode( doc, root,"DATE_MODIFIED", DATE_MODIFIED );
			DalcUtils.AddNode( doc, root,"DATE_MODIFIED_STATE", DATE_MODIFIED_STATE );
			DalcUtils.AddNode( doc, root,"COMMENT", COMMENT );
			DalcUtils.AddNode( doc, root,"MNEMOCODE", MNEMOCODE );
			DalcUtils.AddNode( doc, root,"ID_DOCUMENT_TYPE", ID_DOCUMENT_TYPE );
			DalcUtils.AddNode( doc, root,"ID_STORE", ID_STORE );
			DalcUtils.AddNode( doc, root,"ID_USER_DATA", ID_USER_DATA );
			DalcUtils.AddNode( doc, root,"DOCUMENT_STATE", DOCUMENT_STATE );
			DalcUtils.AddNode( doc, root,"ID_FOLDER", ID_FOLDER );
			DalcUtils.AddNode( doc, root,"AMOUNT", AMOUNT );
			DalcUtils.AddNode( doc, root,"AMOUNT_VAT", AMOUNT_VAT );
		}
		#endregion //Export XML

		#region Import XML
		#endregion //Import XML

		#region Referencial Integrity attributes
		#endregion

		#region Properties
		
		
		[MapData(DbType.Int64, PrimaryKey=true)]
		public long ID_ACT_OF_DISASSEMBLING
		{
			get{return idActDisassembling;}
			set{idActDisassembling = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_TABLE_DATA
		{
			get{return idTableData;}
			set{idTableData = value;}
		}
		
		[MapData(DbType.DateTime)]
		public DateTime DATE
		{
			get{return date;}
			set{date = value;}
		}
		
		[MapData(DbType.DateTime)]
		public override DateTime DATE_MODIFIED
		{
			get{return dateModified;}
			set{dateModified = value;}
		}
		
		[MapData(DbType.DateTime)]
		public override DateTime DATE_MODIFIED_STATE
		{
			get{return dateModifiedState;}
			set{dateModifiedState = value;}
		}
		
		[MapData(DbType.String,100)]
		public string COMMENT
		{
			get{return comment;}
			set{comment = value;}
		}
		
		[MapData(DbType.String,40)]
		public string MNEMOCODE
		{
			get{return mnemocode;}
			set{mnemocode = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_DOCUMENT_TYPE
		{
			get{return idDocumentType;}
			set{idDocumentType = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_STORE
		{
			get{return idStore;}
			set{idStore = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_USER_DATA
		{
			get{return idUserData;}
			set{idUserData = value;}
		}
		
		[MapData(DbType.String)]
		public string DOCUMENT_STATE
		{
			get{return documentState;}
			set{documentState = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_FOLDER
		{
			get{return idFolder;}
			set{idFolder = value;}
		}
		
		[MapData(DbType.Decimal)]
		public decimal AMOUNT
		{
			get{return amount;}
			set{amount = value;}
		}
		
		[MapData(DbType.Decimal)]
		public decimal AMOUNT_VAT
		{
			get{return amountVat;}
			set{amountVat = value;}
		}
		
		public long ID_DOCUMENT_BASE
		{
			get{return idDocumentBase;}
			set{idDocumentBase = value;}
		}
		
		public long ID_TABLE_DATA_BASE
		{
			get{return idTableDataBase;}
			set{idTableDataBase = value;}
		}
		public void ToXml( XmlDocument doc )
		{
			// The layout is xml > header (the fields) and xml > detail > row (one per item), so
			// the header goes in before the detail.
			XmlNode xml = DalcUtils.AddNode( doc, doc, "xml" ) ;
			XmlNode header = DalcUtils.AddNode(doc, xml, "header" );
			ToXml( doc, header );
			XmlNode detail = DalcUtils.AddNode(doc, xml, "detail" );
			// A null or empty Items list still leaves an empty detail element in the output.
			if ( Items != null && Items.Count > 0 )
			{
				// Each element is cast to ACT_OF_DISASSEMBLING_ITEM, so any other object type in
				// Items throws InvalidCastException partway through the export.
				foreach ( ACT_OF_DISASSEMBLING_ITEM item in Items )
				{
					XmlNode row = DalcUtils.AddNode(doc, detail, "row" );
					item.ToXml(doc, row );
				}
			}
			
		}
		
		public override IList Items
		{
			get { return items; }
			set { items = value; }
		}
		#endregion //Properties

		#region DocumentBusinessObject
		#region Properties
		/// <summary>
		/// Uses the mnemocode as the document code, so a null MNEMOCODE yields a null Code.
		/// </summary>
		public override object Code
		{
			get { return MNEMOCODE; }
		}
		public override string DocumentType
		{
			get { return "ralraRex.Prescription.Server.ACT_OF_DISASSEMBLING_BL"; }
        }

        [DisplayNameEx("Состояние документа")]
		public EDocumentState EDOCUMENT_STATE
		{
			get
			{
				// Converts the stored mnemocode through DocumentState on each read, so
				// DOCUMENT_STATE and EDOCUMENT_STATE always reflect the same single field.
				return new DocumentState( documentState ).State;
			}
			set 
			{
				// Stores only the mnemocode produced for the enum value, overwriting
				// DOCUMENT_STATE.
				documentState = new DocumentState( value ).Mnemocode;
			}
		}

		/// <summary>
		/// Forwards to EDOCUMENT_STATE in both directions, so the framework and the property share
		/// one state field.
		/// </summary>
		public override ralraRex.Interfaces.EDocumentState State
		{
			get
			{
				return this.EDOCUMENT_STATE;
			}
			set
			{
				this.EDOCUMENT_STATE = value;
			}
		}
		public override long ObjectId
		{
			get 
			{ 
				return this.ID_ACT_OF_DISASSEMBLING;
				}
			set
			{
				this.ID_ACT_OF_DISASSEMBLING = value;
				}
		}
		public override long TableData
		{
			get
			{
				// Returns a constant that does not depend on the ID_TABLE_DATA value loaded from
				// the row.
				return 6;
			}
		}

		public override long[] storesAffected
		{
			get
			{
			// Builds a new one-element array on each read from the current ID_STORE.
			return new long[]{ID_STORE};
				}
		}
		#endregion Properties
		#endregion

	}
}
