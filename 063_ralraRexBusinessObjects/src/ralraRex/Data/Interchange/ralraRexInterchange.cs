/*
 * Moves documents and dictionary objects between enterprise branches. ExchangePublication
 * subclasses query records whose DATE_MODIFIED falls in a period, and ExchangePackage groups them
 * by type name into PackageDocuments sets and dictionary lists. ralraRexDocumentImporter writes
 * them into the local database: it finds the local copy by MNEMOCODE, then cancels its processing,
 * saves the incoming copy under the local ObjectId and processes it again, all inside
 * ConnectionManager's all-provider transaction. Import failures are returned as
 * ExchangeDocumentError values rather than thrown, and PackageDocuments.Import gathers them into
 * an ErrorPackageDocuments whose Documents list shows the exception and conflicting document as
 * extra bindable columns. The Serialization namespace serializes any BusinessObject field by field
 * across its whole inheritance chain and records a field count that deserialization checks
 * against.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using System.Runtime.Serialization;

using ralraRex.Interfaces;
using System.IO.Compression;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Common.ContextBound;
using ralraRex.MetaData.Core;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Data.Interchange
{
	using ConnectionManager = ralraRex.Common.ConnectionManager;
	#region ralraRexExchange document interchange infracstructure
	/// <summary>
	/// Класс, отвечающий за загрузку документов и словарей из пакета в указанное
	/// предприятие.
	/// </summary>
	public class ralraRexDocumentImporter
	{
		/// <summary>
		/// Property name used both by FindLocalDocument to match a document's Code and as the
		/// default identifying field for dictionary objects; because it is a public static field,
		/// changing it changes both lookups.
		/// </summary>
		public static string documentCodeFieldName = "MNEMOCODE";

		/// <summary>
		/// Default import passes the branch code on, uses the flags Unprocess, Save and Process,
		/// and allows replacing an existing local copy.
		/// </summary>
		public virtual ExchangeDocumentError Import(IDocument document, string EnterpriseBranchCode)
		{
			return Import( document, EnterpriseBranchCode,
				ImportFlags.Unprocess | ImportFlags.Save | ImportFlags.Process,	// Реимпорт документа с тем же кодом, уже расчитанного в предприятии
				true);															// Разрешена замена существующего документа
		}

		/// <summary>
		/// Returns null on success, and also when the incoming and local copies are both Deleted;
		/// any other failure comes back as an ExchangeDocumentError instead of an exception. The
		/// steps run in a fixed order (unprocess, remove lot movements, save, process), so the old
		/// copy's effects are removed before the new copy is written.
		/// </summary>
		public virtual ExchangeDocumentError Import(IDocument document, string EnterpriseBranchCode,
			ImportFlags importFlags, bool AllowReplace)
		{
			// ClearDeltas also sets how the local copy is loaded: lazyLoad is the inverse of
			// ClearDeltas.
			bool ClearDeltas = ((importFlags & ImportFlags.ClearDeltas) == ImportFlags.ClearDeltas);
			IDocument dbDocument = FindLocalDocument( document, !ClearDeltas );
			// Without permission to replace, a local copy in any state other than NotSaved is a
			// conflict, and it is reported before any transaction starts.
			if (!AllowReplace && dbDocument != null && dbDocument.State != EDocumentState.NotSaved)
				return new ExchangeDocumentError( document, dbDocument, new Exception( "Конфликт при сохранении" ) );
			if (dbDocument != null)
			{
				// The incoming document takes the local ObjectId, so the later Update,
				// CancelProcess and Process calls address the existing record.
				document.ObjectId = dbDocument.ObjectId;
				if (document.State == EDocumentState.Deleted &&	dbDocument.State == EDocumentState.Deleted)
					return null;
			}
			
			// The transaction starts only after the early returns above, so those paths need no
			// rollback.
			ConnectionManager.BeginTransationsAllProviders();			
			BusinessObject businessObject = document as BusinessObject;			
			try
			{
				// Documents that are not BusinessObject skip localization, reference resolution
				// and the store check.
				if (businessObject != null)				
				{
					businessObject.LocalizeByReferences( EnterpriseBranchCode );					
					ResolveUntypedRefs( document );
					// Throws when no affected store is accountable; the catch below rolls back and
					// reports it.
					CheckLocationIsAccountable( document );
				}
				if ((importFlags & ImportFlags.Unprocess) == ImportFlags.Unprocess)
					UnProcessDocument( dbDocument );
				if (ClearDeltas)
					UnprocessLotMovements( dbDocument );
				if ((importFlags & ImportFlags.Save) == ImportFlags.Save)
				{
					// For a Processed incoming document without ClearDeltas, SaveDocument writes
					// it as NotSaved and then restores Processed, so ProcessDocument below still
					// sees Processed and runs Process.
					bool updateOverSavedState = !ClearDeltas && document.State == EDocumentState.Processed;
					// An existing local copy means Update; otherwise the document is inserted.
					SaveDocument( document, (dbDocument != null), updateOverSavedState );
				}
				if ((importFlags & ImportFlags.Process) == ImportFlags.Process)
					ProcessDocument( document );
				ConnectionManager.CommitTransationsAllProviders();
                // The localized flag becomes true only after a commit, and false after a rollback.
                if (businessObject != null)
					businessObject.SetLocalized( true );
				return null; // NO ERROR				
			}
			catch (Exception exception)
			{
				ConnectionManager.RollbackTransationsAllProviders();
                if (businessObject != null)
					businessObject.SetLocalized( false );
				// The error keeps the incoming document, the local copy (null when none was found)
				// and the exception.
				return new ExchangeDocumentError( document, dbDocument, exception );
			}			
		}

		/// <summary>
		/// Returns null when the object's type has no MNEMOCODE property; a property value that is
		/// not a string fails the cast.
		/// </summary>
		private string GetCode( object dictionaryObject )
		{
			IPropertyAccessHelper hlp = PropertyAccessHelperFactory.Create( dictionaryObject.GetType() );
			PropertyDescriptor pd = hlp.GetPropertyDescriptor( ralraRexDocumentImporter.documentCodeFieldName );
			string result = null;
			if (pd != null )
				result = (string)pd.GetValue( dictionaryObject );

			return result;
		}

		/// <summary>
		/// Joins a condition "field = value" for each code field with And. Example: fields
		/// {MNEMOCODE} on an object whose MNEMOCODE is A1 give MNEMOCODE = A1. A null value in any
		/// field returns null for the whole set, and ImportDictionaryObject then treats the object
		/// as new.
		/// </summary>
		public IParamSet GetObjectIdentifyParams( object dictionaryObject, string[] codeFieldNames )
		{
			ParamSet result = new ParamSet();
			IPropertyAccessHelper hlp = PropertyAccessHelperFactory.Create( dictionaryObject.GetType() );
			foreach (string codeField in codeFieldNames)			
			{
				object codeValue = hlp.GetValue( dictionaryObject, codeField );
				if (codeValue == null)
					return null;
				result.And( codeField, codeValue );
			}
			return result;
		}
		
		/// <summary>
		/// Identifies the object by MNEMOCODE alone; the code argument is used only for localizing
		/// references, not for the lookup.
		/// </summary>
		public virtual void ImportDictionaryObject( object dictionaryObject, string typeName, string code  )
		{
			ImportDictionaryObject(dictionaryObject, typeName, code, new string[] { ralraRexDocumentImporter.documentCodeFieldName } );
		}
	
		/// <summary>
		/// Upsert: looks for a stored object with the same identifying field values; if one is
		/// found, its key is copied into the incoming object and Update is called, otherwise Insert
		/// is called.
		/// </summary>
		public virtual void ImportDictionaryObject( object dictionaryObject, string typeName, string code, string[] codeFieldNames )
		{
			BusinessObject businessObject = dictionaryObject as BusinessObject;
			if (businessObject != null)
				businessObject.LocalizeByReferences( code );

			IServerPluginBase bl = BLProvider.Instance.GetBL( typeName );
			object dbObject = null;
				
			IParamSet foundByCodeParams = GetObjectIdentifyParams( dictionaryObject, codeFieldNames );
			if (foundByCodeParams != null)					
				dbObject = bl.GetObject( foundByCodeParams );

			if (dbObject != null)
			{
				IPropertyAccessHelper hlp = PropertyAccessHelperFactory.Create( dictionaryObject.GetType() );
				// The key property name comes from the type name, so an object of type Store uses
				// ID_STORE. The descriptor belongs to the incoming object's type and is used both
				// to read the stored object and to write the incoming one.
				string idObjectFieldName = "ID_" + dictionaryObject.GetType().Name.ToUpper();
				PropertyDescriptor pd = hlp.GetPropertyDescriptor( idObjectFieldName );
				object idObjectValue = pd.GetValue( dbObject );
				pd.SetValue( dictionaryObject, idObjectValue );

				// Both Update and Insert need the object to derive from DomainObject, or the cast
				// throws.
				bl.Update( (DomainObject)dictionaryObject );
			}
			else
				bl.Insert( (DomainObject)dictionaryObject );				
		}

		

		/// <summary>
		/// A null document is ignored. Detail rows are written in Insert mode during the save; the
		/// previous DetailUpdateMode and the document's original State are restored in finally,
		/// even when the save throws.
		/// </summary>
		public virtual void SaveDocument( IDocument document, bool update, bool inSavedState )
		{
			if (document != null)
			{                
				EDocumentState srcState = document.State;
				// Forces NotSaved only for the duration of the write; the finally block puts
				// srcState back.
				if (inSavedState)
					document.State = EDocumentState.NotSaved;
				UpdateMode srcUpdateMode = UpdateMode.Update;
                // Starts as null so the finally block can tell whether the logic object was
                // obtained before it restores DetailUpdateMode.
                BusinessLogicBase bl = null;
                try
                {
                    bl = (BusinessLogicBase)BLProvider.Instance.GetBL(document.DocumentType);
                    srcUpdateMode = bl.mainDALC.DetailUpdateMode;

                    bl.mainDALC.DetailUpdateMode = UpdateMode.Insert;
                    if (update)
                        bl.Update((DomainObject)document);
                    else
                        bl.Insert((DomainObject)document);
                }
                finally
                {
                    if (bl != null)
                        bl.mainDALC.DetailUpdateMode = srcUpdateMode;
                    document.State = srcState;
                }
			}
		}

		// Проверка документа, что он относится к складам нашего предприятия.
		// Если документ не относится, то следует отменить проведение.
		private void CheckLocationIsAccountable( IDocument doc )
		{
            // Builds one ID_STORE condition per affected store: the first store starts the set and
            // each later store is joined with Or.
            IServerPluginBase stBl = BLProvider.Instance.GetBL("ralraRex.Server.Core.STORE_BL");
            ParamSet pset = null;
            for (int i = 0; i < doc.storesAffected.Length; i++)
            {
                if (pset == null)
                {
                    pset = new ParamSet("ID_STORE", doc.storesAffected[i]);
                }
                else
                {
                    pset.Or("ID_STORE", doc.storesAffected[i]);
                }
            }
            // Adds IS_ACCOUNTABLE = true and requires at least one matching store; otherwise it
            // throws, and Import turns that into an error after rollback.
            if (stBl.GetList(pset.And("IS_ACCOUNTABLE",true)).Count == 0)
			{
                throw new Exception("Документ не относится к складам нашего предприятия. Проведение невозможно.");
			}
		}
		/// <summary>
		/// Calls Process only when the document's State is Processed; documents in other states
		/// stay saved but unprocessed.
		/// </summary>
		protected virtual void ProcessDocument( IDocument document )
		{
            IDocumentBL bl = (IDocumentBL)BLProvider.Instance.GetBL(document.DocumentType);
            if (bl == null)				
				throw new Exception( "Ошибка " + document.DocumentType + " не является документом" );

            if (document.State == EDocumentState.Processed)
				bl.Process( document.ObjectId );
		}

		/// <summary>
		/// Null means there is no local copy and nothing to undo. Otherwise it needs both a
		/// DocumentBusinessLogicBase and a DocumentBusinessObject, and then deletes the lot
		/// movements of the local copy.
		/// </summary>
		protected virtual void UnprocessLotMovements( IDocument document )
		{
			if (document == null)
				return;
            DocumentBusinessLogicBase bl = (DocumentBusinessLogicBase)BLProvider.Instance.GetBL(document.DocumentType);
			DocumentBusinessObject lotsDocument = document as DocumentBusinessObject;
			if (bl == null || lotsDocument == null)
				throw new Exception( "Ошибка " + document.DocumentType + " не является документом с возможность прведения по партиям" );

			bl.DeleteLotMovements( lotsDocument );
		}

		/// <summary>
		/// The state checked here is the local copy's: processing is cancelled only when that copy
		/// is Processed, and null means there is no local copy.
		/// </summary>
		protected virtual void UnProcessDocument( IDocument document )
		{
			if (document == null)
				return;
            IDocumentBL bl = (IDocumentBL)BLProvider.Instance.GetBL(document.DocumentType);
			if (bl == null)				
				throw new Exception( "Ошибка " + document.DocumentType + " не является документом" );
			if (document.State == EDocumentState.Processed)
				bl.CancelProcess( document.ObjectId );

		}

		/// <summary>
		/// Delegates to the document type's BusinessLogicBase; documents that are not
		/// BusinessObject are left unchanged.
		/// </summary>
		protected virtual void ResolveUntypedRefs( IDocument document )
		{
			if (document == null)
				return;
			BusinessObject businessObject = document as BusinessObject;
			if (businessObject != null)
			{
				BusinessLogicBase bl = (BusinessLogicBase)BLProvider.Instance.GetBL( document.DocumentType );
				if (bl == null)
					throw new Exception( "Ошибка " + document.DocumentType + " не является BusinessLogicBase" );
				bl.ResolveUntypedRefs( businessObject );
			}
		}
		/// <summary>
		/// Looks up MNEMOCODE equal to the incoming Code through the logic of the same
		/// DocumentType. Returns null when nothing is found or the result is not an IDocument.
		/// </summary>
		protected virtual IDocument FindLocalDocument( IDocument document, bool lazyLoad )			
		{
			ParamSet paramSet = new ParamSet( ralraRexDocumentImporter.documentCodeFieldName, document.Code );
			IDocument localDocument = BLProvider.Instance.GetBL( document.DocumentType ).GetObject( paramSet, lazyLoad ) as IDocument;
			return localDocument;				
		}







	}
	#endregion


	#region ralraRexExchange Package infracstructure
	/// <summary>
	/// Класс, описывающий интерфейс для документа, вовращаемого методом экспорта
	/// из экспортных объектов.
	/// </summary>
	[Serializable]
	public class ExchangeDocument
	{
		private IDocument document;
		/// <summary>
		/// Wraps one document for a package; the document is fixed at construction.
		/// </summary>
		public IDocument Document
		{
			get { return document; }
		}
		private ExchangeDocumentStatus status;
		/// <summary>
		/// Internal, so only this assembly can read or set it.
		/// </summary>
		internal ExchangeDocumentStatus Status
		{
			get { return status; }
			set { status = value; }
		}
		public ExchangeDocument( IDocument document )
		{
			this.document = document;
		}
	}
	/// <summary>
	/// Result of a failed import: the incoming document, the local copy it clashed with (null if
	/// there was none) and the exception.
	/// </summary>
	[Serializable]
	public class ExchangeDocumentError : ExchangeDocument
	{
		private IDocument conflictDocument;
		public IDocument ConflictDocument
		{
			get { return conflictDocument; }			
		}
		private Exception exception;
		public Exception Exception
		{
			get { return exception; }			
		}
		public ExchangeDocumentError( IDocument document, IDocument conflictDocument, Exception exception )
			: base( document )
		{
			this.conflictDocument = conflictDocument;
			this.exception = exception;
		}	
	}


	/// <summary>
	/// Контейнер для упаковки документов и справочников. Реализует интерфейсы
	/// для экспорта/импорта на и с сервера.
	/// </summary>
	[Serializable]
	public class ExchangePackage
	{
		#region Private data
		/// <summary>
		/// Assigned a new Guid in the constructor and exposed read-only.
		/// </summary>
		private Guid packageId;

		// Время начала и конца периода, из которого были отобраны документы в пакет
		private DateTime packageStartDate;
		private DateTime packageEndDate;
		/// <summary>
		/// Document sets keyed by PackageDocuments.Name, each value a PackageDocuments.
		/// </summary>
		public Hashtable packageDocumentsCollection;
		/// <summary>
		/// Dictionary lists keyed by the name passed to AddDictionary; the readers cast the values
		/// to ArrayList.
		/// </summary>
		private Hashtable packageDictionaryObjectCollection;
		private string sourceEnterpriseBranchCode;
		private string targetEnterpriseBranchCode;									
		#endregion
		#region Public Properties	
		private Guid previousPackageId = Guid.Empty;
		public Guid PreviousPackageId
		{
			get { return previousPackageId; }
			set { previousPackageId = value; }
		}
		public string SourceEnterpriseBranchCode
		{
			get { return sourceEnterpriseBranchCode; }
			set { sourceEnterpriseBranchCode = value; }
		}
		public string TargetEnterpriseBranchCode
		{
			get { return targetEnterpriseBranchCode; }
			set { targetEnterpriseBranchCode = value; }
		}
		/// <summary>
		/// Id пакета: по содержимому документов сервер может случайно сгенерировать 
		/// одинаковый пакет, а узлы должны об этом знать.
		/// </summary>
		public Guid PackageId
		{
			get { return packageId; }
		}	
		/// <summary>
		/// Свойство для получение имени пакета. Имя формируется из исходного и целевого кодов
		/// предприятия и датах начала и конца периода выгружаемых документов.
		/// </summary>
		public string Name
		{
			get 
			{
				// Joins "package", the source code, "-", the target code, the start as
				// yyyyMMddHHmm, "-" and the end in the same format; there is no separator between
				// the target code and the start.
				return "package" + sourceEnterpriseBranchCode + "-" + TargetEnterpriseBranchCode +
					packageStartDate.ToString( "yyyyMMddHHmm") + "-" + packageEndDate.ToString( "yyyyMMddHHmm" );
			}
		}
		/// <summary>
		/// Количество типов документов. На самом деле - количество элементов 
		/// в colecction пакетов документов. Например, приходные накладные,
		/// документ перемещения, документ анализа инвентаризационных остатков -
		/// это разные типы документов, каждый из которых имеет свое имя, и
		/// каждый из которых входит в свою коллекцию packageDocuments.
		/// </summary>
		public int DocumentTypeCount
		{
			// Counts document sets (one per type name), not documents.
			get { return packageDocumentsCollection.Values.Count; }
		}
		public ICollection PackageDocumentsCollection
		{
			get { return packageDocumentsCollection.Values; }
		}
		public ICollection PackageDictionaryObjectCollection
		{
			// Returns the Hashtable itself, so enumerating it yields DictionaryEntry pairs of name
			// and list, not the objects.
			get { return packageDictionaryObjectCollection; }
		}			
		public string[] DocumentTypes
		{
			get
			{					
				// Copies the keys into a string array; their order follows the Hashtable, not the
				// order of insertion.
				return (string[])new ArrayList( packageDocumentsCollection.Keys ).ToArray( typeof( string ) );
			}
		}
		public string[] DictionaryObjectTypes
		{
			get
			{					
				return (string[])new ArrayList( packageDictionaryObjectCollection.Keys).ToArray( typeof( string ) );
			}
		}
		/// <summary>
		/// Returns null when the type has no set or no document in it has the given code.
		/// </summary>
		public IDocument GetDocument( string docType, string code )
		{
			PackageDocuments docs = (PackageDocuments)packageDocumentsCollection[docType];
			if (docs == null)
				return null;
			ExchangeDocument doc = docs.FindDocument( code );
			if (doc == null)
				return null;
			return doc.Document;
		}
		public object GetDictionaryObject( string dicType, string code )
		{
			// Returns null when no list is stored under the type name.
			ArrayList dict = (ArrayList)packageDictionaryObjectCollection[dicType];
			if (dict == null)
				return null;
			return Find( dict, code );
		}	
		/// <summary>
		/// Matches each item's MNEMOCODE with code.Equals, so a value that is not a string never
		/// matches; a null code returns null, and otherwise the first match wins.
		/// </summary>
		private object Find( IList list, string code )
		{
			if (code == null)
				return null;
			foreach (object item in list)
			{
				object c = PropertyAccessHelperFactory.Create(item.GetType()).GetValue(item, "MNEMOCODE");
				if (code.Equals( c ) )
				return item;
			}
			return null;
		}
		public IList DictionaryObjects
		{
			get
			{
				// The first list is copied into a new ArrayList, so AddRange never grows a stored
				// list. The result is null when no dictionary has been added.
				ArrayList result = null;
				foreach (ArrayList package in packageDictionaryObjectCollection.Values)
				{
					if (result == null)
						result = new ArrayList(package);
					else
						result.AddRange(package);
				}
				return result;
			}
		}
		public IList Documents
		{
			get
			{
				// The first set's Documents list becomes the result and later sets are appended to
				// it; PackageDocuments.Documents builds a fresh list on each call, so the stored
				// sets stay unchanged.
				ArrayList result = null;
				foreach (PackageDocuments package in packageDocumentsCollection.Values)
				{
					if (package != null)
					{
						if (result == null)
							result = package.Documents;
						else
							result.AddRange(package.Documents ?? new ArrayList());
					}

				}
				// Empty sets return null from Documents, so this ensures callers always get a
				// list.
				if (result == null)
					result = new ArrayList();
				return result;
			}
		}
		public DateTime PackageStartDate
		{
			get { return packageStartDate; }
			set { packageStartDate = value; }
		}
		public DateTime PackageEndDate
		{
			get { return packageEndDate; }
			set { packageEndDate = value; }
		}
		public Period PackagePeriod
		{
			get { return new Period( PackageStartDate, PackageEndDate ); }
			set { 
					// Sets the end before the start; neither setter checks the order of the two
					// dates.
					PackageEndDate = value.EndDate; 
					PackageStartDate = value.BeginDate; }
		}
		#endregion
		public ExchangePackage()
		{
			// Each package gets a new id, so two packages with the same content can still be told
			// apart.
			packageId = Guid.NewGuid();
			packageDocumentsCollection = new Hashtable();
			packageDictionaryObjectCollection = new Hashtable();
		}	
		public void AddDocuments( PackageDocuments packageDocuments )
		{
			// Hashtable.Add throws ArgumentException when a set with the same name has already
			// been added.
			packageDocumentsCollection.Add( packageDocuments.Name, packageDocuments );				
		}
		public void AddDictionary( string name, IList list )
		{
			packageDictionaryObjectCollection.Add( name, list );
		}
		public PackageDocuments GetDocuments( string name )
		{
			return packageDocumentsCollection[name] as PackageDocuments;
		}
		/// <summary>
		/// Requires a set with this name; for an unknown name GetDocuments returns null.
		/// </summary>
		public IList GetDocumentsUnwrapped( string name )
		{
			return GetDocuments( name ).Documents;
		}
		

		public IList GetDictionaryObject( string name )
		{
			// Returns null when the name is absent or the stored value is not an ArrayList.
			return packageDictionaryObjectCollection[name] as ArrayList;
		}
		public void LocalizeDocumentIds() 
		{ 
			// Documents are localized with the package's own SourceEnterpriseBranchCode, while
			// dictionary objects below take the code as an argument.
			foreach (PackageDocuments ds in packageDocumentsCollection.Values)
			{
				ds.LocalizeDocumentIds( this.SourceEnterpriseBranchCode );
			}
		}
		public void LocalizeDictionaryObjectIds( string code )
		{            		
			foreach (ArrayList dic in packageDictionaryObjectCollection.Values)
			{
				foreach( object obj in dic ) 
				{
					// Only BusinessObject entries are localized; other entries are skipped.
					BusinessObject businessObject = obj as BusinessObject;
					if (businessObject != null)
                        businessObject.LocalizeByReferences(code);
				}
			}
		}
	}	
	/// <summary>
	/// Named source of exported records. Subclasses pass Name to BLProvider as the business logic
	/// type name. The parameterless constructor leaves both Name and Id unset.
	/// </summary>
	public abstract class ExchangePublication
	{
		string name;
        public abstract IList GetDocuments(Period period, IParamSet Params);
        public abstract IList GetDictionaryObjects(Period period);
		Guid publicationId;
		public string Name 
		{ 
			get { return name; } 			
		}
		public Guid Id
		{
			get { return publicationId; }
		}
		public ExchangePublication()
		{}
		public ExchangePublication( string name )
		{
			this.name = name;
			this.publicationId = Guid.NewGuid();
		}
	}
	public class ralraRexExchangePublication : ExchangePublication
	{
		/// <summary>
		/// Change-time field; both queries keep only records whose value falls within the requested
		/// period.
		/// </summary>
		public static string timeStampFieldName = "DATE_MODIFIED";
		public ralraRexExchangePublication(string name) : base( name ) {}
        /// <summary>
        /// Adds the period condition with And to the caller's parameter set, changing that set in
        /// place, or uses the condition alone when none is given. ListWithRefs is on only for this
        /// query and is set back to false afterwards, whatever value it had before.
        /// </summary>
        public override IList GetDocuments(Period period, IParamSet Params)
		{
            if (Params == null)
                Params = ParamSet.Between(ralraRexExchangePublication.timeStampFieldName, period);
            else
                Params.And(ParamSet.Between(ralraRexExchangePublication.timeStampFieldName, period));
            BusinessLogicBase bl = BLProvider.Instance.GetBL( Name ) as BusinessLogicBase;
            bl.mainDALC.ListWithRefs = true;
            try
            {
                return bl.GetList( Params, false );
            }
            finally
            {
                bl.mainDALC.ListWithRefs = false;
            }
		}
		/// <summary>
		/// Same period filter and ListWithRefs handling as GetDocuments, with no caller conditions.
		/// </summary>
		public override IList GetDictionaryObjects( Period period )
		{		
                        
            BusinessLogicBase bl = BLProvider.Instance.GetBL(Name) as BusinessLogicBase;
            bl.mainDALC.ListWithRefs = true;
            try
            {
                return bl.GetList(ParamSet.Between(ralraRexExchangePublication.timeStampFieldName, period), false);
            }
            finally
            {
                bl.mainDALC.ListWithRefs = false;
            }
		}

	}

    /// <summary>
    /// Declares state and creation-date field names and overrides GetDocuments with the same period
    /// filter and ListWithRefs handling as the base class.
    /// </summary>
    public class ralraRexExchangePublicationEx : ralraRexExchangePublication
    {
        public static string documentStateFieldName = "DOCUMENT_STATE";
        public static string creationDateFieldName = "DATE";

        public override IList GetDocuments(Period period, IParamSet Params)
        {
            if (Params == null)
                Params = ParamSet.Between(ralraRexExchangePublication.timeStampFieldName, period);
            else
                Params.And(ParamSet.Between(ralraRexExchangePublication.timeStampFieldName, period));
            BusinessLogicBase bl = BLProvider.Instance.GetBL(Name) as BusinessLogicBase;
            bl.mainDALC.ListWithRefs = true;
            try
            {
                return bl.GetList(Params, false);
            }
            finally
            {
                bl.mainDALC.ListWithRefs = false;
            }
        }

        public ralraRexExchangePublicationEx(string name)
            : base(name)
        { }
    }


	/// <summary>
	/// Класс. Коллекция документов одного типа, входящих в пакет. Реализует интерфейс
	/// для выгрузки документов из пакета в предприятие.
	/// </summary>
	[Serializable]
	public class PackageDocuments
	{
		private string name;				
		protected IList exchangeDocuments;
		/// <summary>
		/// Builds a new BindableArrayList on each call, using property descriptors from the first
		/// document's type for all rows; returns null when the set is empty.
		/// </summary>
		public virtual ArrayList Documents 
		{ 
			get 
			{ 
				BindableArrayList result = null;
                foreach (ExchangeDocument doc in exchangeDocuments)
				{
					if (result == null)
					{
                        IPropertyAccessHelper hlp = PropertyAccessHelperFactory.Create(doc.Document.GetType());
                        result = new BindableArrayList( hlp.GetPropertyDescriptors() );
					}
					result.Add( doc.Document);
				}
				return result; 
			} 
		}
		public string Name
		{
			get { return name; }
		}			
		/// <summary>
		/// For internal usage in exchange subsystem.
		/// Not for ordinary methods of bls. for that case use GetList with required conditions.
		/// </summary>
		/// <param name="mnemoCode"></param>
		/// <returns></returns>
		public ExchangeDocument FindDocument( string mnemoCode )
		{
            foreach (ExchangeDocument doc in exchangeDocuments)
			{
				if (doc.Document.Code.Equals( mnemoCode ) )
					return doc;
			}
			return null;
		}

		public virtual void AddDocument( IDocument document )
		{
            exchangeDocuments.Add(new ExchangeDocument(document));
		}

		/// <summary>
		/// Each document is wrapped by AddDocument, so subclasses that override it also control how
		/// construction stores documents.
		/// </summary>
		public PackageDocuments( string name, IList documents )
		{
			this.name = name;
            exchangeDocuments = new ArrayList();
			foreach (IDocument document in documents)
			{
				AddDocument( document );				
			}
		}		
		/// <summary>
		/// Imports each document with an empty branch code and the default flags, collecting only
		/// the failures. When every import succeeds, the returned set is empty and its Documents is
		/// null.
		/// </summary>
		public PackageDocuments Import()
		{
            ralraRexDocumentImporter importer = new ralraRexDocumentImporter();
			ErrorPackageDocuments errDocs = new ErrorPackageDocuments( Name );
			foreach (ExchangeDocument doc in exchangeDocuments)
			{
				ExchangeDocumentError error  = importer.Import( doc.Document, "" );				
				if (error != null)
					errDocs.AddDocument( error );				
			}
			return errDocs;					
		}			
		public void LocalizeDocumentIds( string code )
		{
			// The null check is needed because Documents returns null for an empty set.
			foreach (IDocument doc in this.Documents ?? new ArrayList() )
			{
				BusinessObject businessObject = doc as BusinessObject;
				if (businessObject != null)
				{
					businessObject.LocalizeByReferences( code );
				}
			}
		}
	}
	
	[Serializable]
	public class ErrorPackageDocuments : PackageDocuments
	{
		/// <summary>
		/// Not serialized, so after deserialization the descriptors are rebuilt on the next
		/// Documents call.
		/// </summary>
		[NonSerialized]
		PropertyDescriptorCollectionEx pdc;

		public ErrorPackageDocuments( string name ) : base( name, new ArrayList() ) {}
		public void AddDocument( IDocument document, IDocument conflictDocument, Exception exception )
		{
			AddDocument(
				new ExchangeDocumentError( document, conflictDocument, exception ) );
		}
		/// <summary>
		/// Stores the error object itself rather than wrapping it. FindExchangeDocument casts every
		/// entry to ExchangeDocumentError, so entries must be added through these overloads.
		/// </summary>
		public void AddDocument( ExchangeDocumentError errorDocument )
		{
            exchangeDocuments.Add(errorDocument);
		}
		/// <summary>
		/// Fetches the descriptors only once per instance; later calls keep the first type's
		/// collection.
		/// </summary>
		protected void InitPropertyDescriptors( Type type )
		{			
			if (pdc == null)
			{
                IPropertyAccessHelper hlp = PropertyAccessHelperFactory.Create(type);
                pdc = hlp.GetPropertyDescriptors();
			}	
		}
		/// <summary>
		/// Matches entries with Document.Equals, so GetException and GetConflictDocument find a row
		/// by its document object.
		/// </summary>
		private ExchangeDocumentError FindExchangeDocument( object document )
		{
			foreach (ExchangeDocumentError doc in exchangeDocuments)
			{
				if (doc.Document.Equals( document) )
					return doc;
			}
			return null;
		}
		/// <summary>
		/// Getter for the ConflictDocument column; null when the row has no matching entry.
		/// </summary>
		private object GetConflictDocument( object document )
		{
            ExchangeDocumentError doc = FindExchangeDocument(document);
			if (doc != null)
				return doc.ConflictDocument;
			return null;
		}
		/// <summary>
		/// Getter for the ImportException column; null when the row has no matching entry.
		/// </summary>
		private object GetException( object document )
		{
            ExchangeDocumentError doc = FindExchangeDocument(document);
			if (doc != null)
				return doc.Exception;
			return null;
		}		
		/// <summary>
		/// Перекрытие возвращаемой коллекции - в этом случае возвращаемая коллекция
		/// должна дополнительно содержать описание полей ошибки
		/// </summary>
		public override ArrayList Documents 
		{ 
			get 
			{ 
				BindableArrayList result = null;
                
                foreach (ExchangeDocument doc in exchangeDocuments)
				{
					if (result == null)
					{						
						// On the first use of this instance, the two error columns are added to
						// the cached collection, so they are added once. Their values are computed
						// per row through the FieldGetter callbacks.
						if (pdc == null)
						{
						InitPropertyDescriptors( doc.Document.GetType() );
						pdc.Add( new PropertyDescriptorEx( "ImportException", null,
							"Ошибка импорта", typeof(Exception), 
							pdc.ComponentType, new FieldGetter( GetException ), null ) );
						pdc.Add( new PropertyDescriptorEx( "ConflictDocument", null,
												"Ошибка импорта", typeof(IDocument), 
												pdc.ComponentType, new FieldGetter( GetConflictDocument ), null ) );
						}
						result = new BindableArrayList( pdc );
                    }
					result.Add( doc.Document );
				}
				return result; 
			}
		}
	}

	#endregion
}

namespace ralraRex.Data.Interchange.Serialization
{
	#region Serialization
    /// <summary>
    /// Supplies the field-by-field surrogate for any type assignable to BusinessObject and reports
    /// itself as the selector; all other types go to SurrogateSelector's own lookup.
    /// </summary>
    public class BusinessObjectSurrogateSelector : SurrogateSelector
    {
        public override ISerializationSurrogate GetSurrogate(
            Type type, StreamingContext context,
            out ISurrogateSelector selector)
        {
            Type serType = type;
			if (typeof( BusinessObject ).IsAssignableFrom( type ) )
			{
				selector = this;
				return new BusinessObjectSerializationSurrogate();
			}
			return base.GetSurrogate( serType, context, out selector );            
            
        }
    }

    // Универсальный сериализатор
	public class BusinessObjectSerializationSurrogate : ISerializationSurrogate
    {
        /// <summary>
        /// The field walk climbs base types and stops before reaching object.
        /// </summary>
        Type terminalType = typeof(object);
        /// <summary>
        /// Name of the extra entry that stores how many fields were written.
        /// </summary>
        private const string fieldsCountKey = "!fieldsCount";

		#region ISerializationSurrogate Members

		/// <summary>
		/// Walks from the runtime type up through every base type below object. Fields declared on
		/// the runtime type keep their own names, while fields from base types get the declaring
		/// type's name as a prefix so equal names at different levels do not collide. Example:
		/// field id declared on base type Foo is stored as Fooid.
		/// </summary>
		public void GetObjectData( object obj, SerializationInfo info, StreamingContext context )
		{
			Type type = obj.GetType();
            int count = 0;
            bool inBase = false;
            while (type != terminalType)
            {
                FieldInfo[] fields = type.GetFields(
                    BindingFlags.Instance | BindingFlags.Public 
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                // Every declared field is counted first, and each NotSerialized field is
                // subtracted below, so the stored count equals the number of values written.
                count += fields.Length;
                for (int i = 0; i < fields.Length; i++)
                {
                    if ((fields[i].Attributes & FieldAttributes.NotSerialized) !=
                        FieldAttributes.NotSerialized)
                    {
                        string name = fields[i].Name;
                        if (inBase)
                        {
                            name = type.Name + name;
                        }
                        object val = fields[i].GetValue(obj);
                        info.AddValue(name, val);
                    }
                    else
                        count--;
                }

                type = type.BaseType;
                inBase = true;
            }
            info.AddValue(fieldsCountKey, count);
        }



        /// <summary>
        /// Uses the same walk and naming as GetObjectData and writes each value into obj, which is
        /// returned itself. A field missing from the data is logged and skipped, keeping its
        /// current value, and is left out of count.
        /// </summary>
        public object SetObjectData( object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector )
		{
            Type type = obj.GetType();
            int count = 0;
            bool inBase = false;
            while (type != terminalType)
            {
                FieldInfo[] fields = type.GetFields(
                    BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                for (int i = 0; i < fields.Length; i++)
                {
                    if ((fields[i].Attributes & FieldAttributes.NotSerialized) !=
                        FieldAttributes.NotSerialized)
                    {
                        string name = fields[i].Name;
                        if (inBase)
                        {
                            name = type.Name + name;
                        }

                        try
                        {
                            object val = info.GetValue(name, fields[i].FieldType);
                            fields[i].SetValue(obj, val);
                            count++;
                        }
                        catch (SerializationException)
                        {
                            Logger.Error("SerializationException when deserializing field " + name);
                        }
                    }
                }

                type = type.BaseType;
                inBase = true;
            }


            // GetInt32 throws SerializationException when the count entry is missing. A mismatch,
            // for example from a field added to the class after the data was written, is only
            // logged.
            int cnt1 = info.GetInt32(fieldsCountKey);
            if (count != cnt1)
			{
                Logger.Info("Probably incorrect deserialization of " + obj.GetType().FullName + ".\n Fields deserialized: "
                    + count + ", fields in original object: " + cnt1);
			}

		    return obj;
		}

		#endregion
	}
    #endregion        
}
