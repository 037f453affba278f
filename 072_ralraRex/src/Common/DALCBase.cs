/*
 * Maps one domain type to a database table (for writes) and a view (for reads), and builds and
 * runs parameterized SQL for it: select, insert, update, delete and "in"-list queries. Column
 * metadata comes from "where 1 = 0" queries. The table query yields the writable bindings and the
 * key binding; the view query yields the data mapper that turns reader rows into objects. When
 * ListWithRefs is set, referenced entities are left-joined recursively, and their column blocks
 * are read back from the same row by walking a reader offset in the same reference order. Inserts,
 * updates and deletes can cascade to detail DALCs registered in detailDALCInfos, each limited by
 * its ModificationFlags and by the detail DALC's own UpdateMode.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

using ralraRex.Interfaces;
using ralraRex.Common.Data;
using ralraRex.Common.Params;
using ralraRex.Kiz.Extensions;

namespace ralraRex.Common
{
	public abstract partial class DALCBase : MarshalByRefObject
	{
		#region Internal classes

		/// <summary>
		/// Property name looked for among the object type's descriptors; if one matches,
		/// SetDateModified stamps it before each insert and update.
		/// </summary>
		private const string dateModifiedPropertyName = "DATE_MODIFIED";

		public partial class Index
		{
			private string[] members;
			private bool useProperties = true;
			private Type[] memberTypes;

			public string[] Members
			{
				get
				{
					return members;
				}
				set
				{
					members = value;
				}
			}

			public bool UseProperties
			{
				get
				{
					return useProperties;
				}
				set
				{
					useProperties = value;
				}
			}

			public Type[] MemberTypes
			{
				get
				{
					return memberTypes;
				}
				set
				{
					memberTypes = value;
				}
			}

			public Index(string[] members, bool useProperties, params Type[] memberTypes)
			{
				this.members = members;
				this.useProperties = useProperties;
				this.memberTypes = memberTypes;
			}

			public Index(string member, Type memberType) : this(member, true, memberType)
			{
			}
		}

		[Serializable]
		protected class RefCacheObject
		{
			public BusinessEntityReferenceInstance businessEntityReferenceInstance;
			public BusinessLogicBase bl;
			public DALCBase dalc;
		}

		/// <summary>
		/// Describes one detail collection: the DALC for the detail rows, the field on the parent
		/// object holding the detail list, the field on each detail that receives the parent key,
		/// and which of insert, update and delete cascade to it.
		/// </summary>
		protected class DetailDALCInfo
		{
			private DALCBase dalc;
			private string fieldName;
			private string parentFieldName;
			private ModificationFlags modificationFlags = ModificationFlags.All;

			/// <summary>
			/// Builds a new instance on every read, with a null Dalc, field name "items", no parent
			/// field name and all flags set.
			/// </summary>
			public static DetailDALCInfo Default
			{
				get
				{
					return new DetailDALCInfo(null);
				}
			}

			public ModificationFlags ModificationFlags
			{
				get
				{
					return modificationFlags;
				}
				set
				{
					modificationFlags = value;
				}
			}

			public DALCBase Dalc
			{
				get
				{
					return dalc;
				}
				set
				{
					dalc = value;
				}
			}

			public string FieldName
			{
				get
				{
					return fieldName;
				}
				set
				{
					fieldName = value;
				}
			}

			public string ParentFieldName
			{
				get
				{
					return parentFieldName;
				}
				set
				{
					parentFieldName = value;
				}
			}

			/// <summary>
			/// Uses "items" as the detail list field name. A null parent field name is filled in
			/// later with the parent's key field name, the first time details are inserted or
			/// updated.
			/// </summary>
			public DetailDALCInfo(DALCBase dalc)
				: this(dalc, "items", null)
			{
			}

			public DetailDALCInfo(DALCBase dalc, string fieldName, string parentFieldName)
				: this(dalc, fieldName, parentFieldName, ModificationFlags.All)
			{
			}

			public DetailDALCInfo(DALCBase dalc, string fieldName, string parentFieldName, ModificationFlags modificationFlags)
			{
				this.dalc = dalc;
				this.fieldName = fieldName;
				this.parentFieldName = parentFieldName;
				this.modificationFlags = modificationFlags;
			}
		}

		/// <summary>
		/// Maps a column name to an underscore-prefixed Pascal-case field name. Underscores are
		/// dropped, and the character after each underscore and the first character are
		/// upper-cased; all others are lower-cased. Trace for "ID_ORDER": "_I", "_Id", the
		/// underscore is skipped, "_IdO", then "_IdOrder". This is the default scheme for every
		/// DALC unless the four-argument constructor supplies another.
		/// </summary>
		public class BadMapper : DALCBase.MappingScheme
		{
			public override string Map(string field)
			{
				int length = field.Length;
				StringBuilder newName = new StringBuilder("_");
				bool isFirst = true;
				for (int i = 0; i < length; i++)
				{
					char ch = field[i];
					if (ch == '_')
					{
						isFirst = true;
						continue;
					}
					if (isFirst)
						newName.Append(new String(ch, 1).ToUpper());
					else
						newName.Append(new String(ch, 1).ToLower());

					isFirst = false;
				}
				return newName.ToString();
			}
		}

		/// <summary>
		/// Lower-cases the whole column name, so "ID_ORDER" becomes "id_order" and underscores are
		/// kept.
		/// </summary>
		public class LowerMapper: DALCBase.MappingScheme
		{
			public override string Map(string field)
			{
				return field.ToLower();
			}
		}

		/// <summary>
		/// Lower-cases only the first character, so "IdOrder" becomes "idOrder". An empty name
		/// makes Substring(0, 1) throw.
		/// </summary>
		public class QuaretiaMapper : DALCBase.MappingScheme
		{
			public override string Map(string field)
			{
				return field.Substring(0, 1).ToLower() + field.Substring(1);
			}
		}

		/// <summary>
		/// Maps a column name to camel case without a prefix. Trace for "ID_ORDER": "i", "id", the
		/// underscore is skipped, "idO", "idOrder". An underscore in the first position is not a
		/// separator and stays in the name, so "_A_B" gives "_aB".
		/// </summary>
		public class GoodMapper : DALCBase.MappingScheme
		{
			public override string Map(string field)
			{
				int length = field.Length;
				StringBuilder newName = new StringBuilder("");
				bool isFirst = false;
				for (int i = 0; i < length; i++)
				{
					char ch = field[i];
					if (ch == '_' && i > 0)
					{
						isFirst = true;
						continue;
					}

					if (isFirst)
						newName.Append(new String(ch, 1).ToUpper());
					else
						newName.Append(new String(ch, 1).ToLower());

					isFirst = false;
				}
				return newName.ToString();
			}
		}

		/// <summary>
		/// Base for the column-to-field name schemes. Its ConvertInfos are keyed by mapped field
		/// name and are read when bindings are built and when insert parameters are converted.
		/// </summary>
		public abstract class MappingScheme
		{
			private ClassValuedDictionary<string, ConvertInfo> convertInfos = new ClassValuedDictionary<string, ConvertInfo>();

			public ClassValuedDictionary<string, ConvertInfo> ConvertInfos
			{
				get { return convertInfos; }
			}

			public abstract string Map(string field);

			/// <summary>
			/// Returns name of mapping scheme
			/// </summary>
			/// <returns></returns>
			public virtual string GetScheme()
			{
				return this.GetType().FullName;
			}
		}

		/// <summary>
		/// All equals Insert | Update | Delete. Each cascade tests its own bit with (flags &amp; X)
		/// == X, so None disables every cascade for that detail.
		/// </summary>
		[Flags]
		public enum ModificationFlags
		{
			None = 0,
			Insert = 1,
			Update = 2,
			Delete = 4,
			All = 7
		}

		#endregion

		#region Properties

		/// <summary>
		/// How many levels of the class hierarchy InitWritableFields searches for a field matching
		/// a column. 1 means only ObjectType itself.
		/// </summary>
		protected int MapperFieldAccessDepth
		{
			get
			{
				return mapperFieldAccessDepth;
			}
			set
			{
				mapperFieldAccessDepth = value;
			}
		}

		/// <summary>
		/// Creates the mapper on first use from the view's schema, so the first access opens a
		/// connection.
		/// </summary>
		protected IDataMapper DataMapper
		{
			get
			{
				CheckMapper();
				return dataMapper;
			}
		}

		/// <summary>
		/// Read-only access. With no detail registered, it returns a fresh default and adds
		/// nothing, so getters of the single-detail properties return null or "items".
		/// </summary>
		private DetailDALCInfo DefaultDetailDALCInfo
		{
			get
			{
				if (detailDALCInfos.Count == 0)
					return DetailDALCInfo.Default;

				return detailDALCInfos[0];
			}
		}

		/// <summary>
		/// Write access. It adds the default entry on first use, so setting detailDALC and the
		/// other single-detail properties configures detailDALCInfos[0].
		/// </summary>
		private DetailDALCInfo DefaultDetailDALCInfoForSet
		{
			get
			{
				if (detailDALCInfos.Count == 0)
					detailDALCInfos.Add(DetailDALCInfo.Default);

				return detailDALCInfos[0];
			}
		}

		protected DALCBase detailDALC
		{
			get
			{
				return DefaultDetailDALCInfo.Dalc;
			}
			set
			{
				DefaultDetailDALCInfoForSet.Dalc = value;
			}
		}

		protected string detailsFieldName
		{
			get
			{
				return DefaultDetailDALCInfo.FieldName;
			}
			set
			{
				DefaultDetailDALCInfoForSet.FieldName = value;
			}
		}

		protected string detailsParentFieldName
		{
			get
			{
				return DefaultDetailDALCInfo.ParentFieldName;
			}
			set
			{
				DefaultDetailDALCInfoForSet.ParentFieldName = value;
			}
		}

		/// <summary>
		/// Reads and writes the UpdateMode of the first detail's DALC. Update(obj, mode,
		/// detailMode) only touches it when detailDALC is not null.
		/// </summary>
		public UpdateMode DetailUpdateMode
		{
			get
			{
				return DefaultDetailDALCInfo.Dalc.UpdateMode;
			}
			set
			{
				DefaultDetailDALCInfoForSet.Dalc.UpdateMode = value;
			}
		}

		public UpdateMode UpdateMode
		{
			get
			{
				return updateMode;
			}
			set
			{
				updateMode = value;
			}
		}

		/// <summary>
		/// Calls InitWritableFields first so that keyBindingInfo is known. If no key was assigned,
		/// it builds and caches a one-member index on the key's object field name, with
		/// UseProperties false and type long.
		/// </summary>
		public Index PrimaryKey
		{
			get
			{
				InitWritableFields();
				if (primaryKey == null && keyBindingInfo != null)
					primaryKey = new Index(keyBindingInfo.ObjectFieldName, false, typeof(long));

				return primaryKey;
			}
			protected set
			{
				primaryKey = value;
			}
		}

		public Index AltUniqueKey
		{
			get
			{
				return altUniqueKey;
			}
			set
			{
				altUniqueKey = value;
			}
		}

		/// <summary>
		/// Uses the schema-qualified name when the provider supports schemas, otherwise the bare
		/// object name.
		/// </summary>
		protected string TableName
		{
			get
			{
				if (DbProvider.SupportSchema)
					return tableNameDbObject.UniName;
				else
					return tableNameDbObject.UniObjectName;
			}
		}

		protected string ViewName
		{
			get
			{
				if (DbProvider.SupportSchema)
					return viewNameDbObject.UniName;
				else
					return viewNameDbObject.UniObjectName;
			}
		}

		/// <summary>
		/// Looked up from the ReferenceManager singleton by ObjectType on every access.
		/// </summary>
		public BusinessEntityReference[] Refs
		{
			get
			{
				return ReferenceManager.Instance[ObjectType];
			}
		}

		/// <summary>
		/// The setter passes the value on to every registered detail DALC, so details loaded
		/// through LoadDetails join their references too.
		/// </summary>
		public bool ListWithRefs
		{
			get
			{
				return listWithRefs;
			}
			set
			{
				listWithRefs = value;
				foreach (DetailDALCInfo info in detailDALCInfos)
				{
					info.Dalc.ListWithRefs = value;
				}
			}
		}

		public Type ObjectType
		{
			get { return objectType; }
		}

		#endregion

		#region Constructors

		private UpdateMode updateMode = UpdateMode.UpdateOnly;
		private MappingScheme _mapper = new BadMapper();
		/// <summary>
		/// Default search depth of one level; see MapperFieldAccessDepth.
		/// </summary>
		private int mapperFieldAccessDepth = 1;
		protected IList<DetailDALCInfo> detailDALCInfos = new List<DetailDALCInfo>();

		protected bool AutoSetUserId = true;

		/// <summary>
		/// Picks the provider singleton from the current BLProvider setting. A provider type other
		/// than the two handled leaves DbProvider null. A null view name falls back to the table
		/// name. The default key column is "ID_" plus the table's object name, so an object name
		/// "ORDERS" gives "ID_ORDERS". The database is not queried here; only property descriptors
		/// are read.
		/// </summary>
		public DALCBase(Type aObjectType, string aTableName, string viewName)
		{
			objectType = aObjectType;
			DbProviderType dbProviderType = BLProvider.Current.DbProviderType;
			switch (dbProviderType)
			{
				case DbProviderType.SqlDbProvider:
					DbProvider = SqlDbProvider.Instance;
					break;
				case DbProviderType.OleDbProvider:
					DbProvider = OleDbProvider.Instance;
					break;
			}
			tableName = aTableName;
			tableNameDbObject = new DBObjectName(tableName);
			if (viewName == null)
				this.viewName = tableName;
			else
				this.viewName = viewName;

			viewNameDbObject = new DBObjectName(this.viewName);
			keyIdName = "ID_" + tableNameDbObject.ObjectName;
			InitPropertyDescriptors();
		}

		public DALCBase(Type aObjectType, string aTableName)
			: this(aObjectType, aTableName, aTableName)
		{
		}

		public DALCBase(Type aObjectType)
			: this(aObjectType, "", null)
		{
		}

		public DALCBase(Type aObjectType, string tableName, string viewName, MappingScheme mappingScheme)
			: this(aObjectType, tableName, viewName)
		{
			// Replaces the default scheme after the chained constructor has run. Bindings are
			// built later, so they use this scheme.
			mapper = mappingScheme;
		}

		#endregion

		private string keyIdName;
		/// <summary>
		/// InitWritableFields compares each column against this name. Once bindings exist they are
		/// not rebuilt, so a change made after that does not move keyBindingInfo.
		/// </summary>
		public string KeyIdName
		{
			get { return keyIdName; }
			set { keyIdName = value; }
		}

		/// <summary>
		/// Reads the key field through keyBindingInfo, which is null until InitWritableFields has
		/// run.
		/// </summary>
		public object GetIdValue(object obj)
		{
			return DataMapper.GetObjectFieldValue(obj, keyBindingInfo);
		}

		#region IBase interface implementation
		public virtual System.Collections.IList Load(IParamSet Params)
		{
			return LoadUniversal(Params);
		}

		public virtual void Delete(DomainObject obj)
		{
			DeleteUniversal(obj);
		}

		/// <summary>
		/// long.Parse throws FormatException on non-numeric text and OverflowException on values
		/// outside the long range.
		/// </summary>
		public virtual void Delete(String Id)
		{
			DeleteUniversal(long.Parse(Id));
		}

		public virtual void Delete(IParamSet Params)
		{
			DeleteUniversal(Params);
		}

		public virtual DomainObject Insert(DomainObject obj)
		{
			return InsertUniversal(obj);
		}

		public virtual void Update(DomainObject obj)
		{
			UpdateUniversal(obj);
		}

		/// <summary>
		/// Sets both modes for one call and restores them in a finally block, so they come back
		/// even when the update throws. With no detail DALC, oldDetailMode just holds the argument
		/// and is never written back.
		/// </summary>
		public virtual void Update(DomainObject obj, UpdateMode updateMode, UpdateMode detailUpdateMode)
		{
			UpdateMode oldMode = this.UpdateMode;
			UpdateMode oldDetailMode = detailDALC != null ? DetailUpdateMode : detailUpdateMode;
			this.UpdateMode = updateMode;
			if (detailDALC != null)
				DetailUpdateMode = detailUpdateMode;
			try
			{
				UpdateUniversal(obj);
			}
			finally
			{
				this.UpdateMode = oldMode;
				if (detailDALC != null)
					DetailUpdateMode = oldDetailMode;
			}
		}
		#endregion

		#region SQL Text templates

		private DbProvider dbProvider;

		private Index altUniqueKey;

		private Index primaryKey;

		private DBObjectName tableNameDbObject;

		private DBObjectName viewNameDbObject;

		protected ErrorConvertor sqlErrorConvertor;

		private bool listWithRefs;

		// mostly used as "@" instead of OleDb "?"

		static string eta = "@";

		#endregion

		/// <summary>
		/// Maps object field name to BindingInfo for each table column that has a matching field,
		/// except the key column. It is filled by InitWritableFields, and the insert and update
		/// builders enumerate it.
		/// </summary>
		private Hashtable _writableBindedFields = null;
		/// <summary>
		/// Built once under a lock and reused, because the writable columns do not change after
		/// they are first read.
		/// </summary>
		private string _insertSqlCommandText;
		private string _deleteSqlCommandText;
		protected PropertyDescriptorCollectionEx _descriptors;
		protected PropertyDescriptorCollectionEx _namedDescriptors;
		/// <summary>
		/// Chooses which descriptor collection EmptyList gives to new result lists.
		/// </summary>
		private bool _useNamedDescriptors;
		private IPropertyAccessHelper propertyAccessHelper = null;

		public bool useNamedDescriptors { get { return _useNamedDescriptors; } set { _useNamedDescriptors = value; } }

		public DbProvider DbProvider
		{
			get { return dbProvider; }
			set { dbProvider = value; }
		}
		
		protected MappingScheme mapper
		{
			get { return _mapper; }
			set { _mapper = value; }
		}

		/// <summary>
		/// Keeps in _namedDescriptors only the descriptors whose Name differs from their
		/// DisplayName, and remembers the DATE_MODIFIED descriptor for SetDateModified.
		/// </summary>
		private void InitPropertyDescriptors()
		{
			_descriptors = PropertyAccessHelperFactory.Create(ObjectType).GetPropertyDescriptors();
			_namedDescriptors = new PropertyDescriptorCollectionEx(ObjectType);
			foreach (PropertyDescriptorEx d in _descriptors)
			{
				if (d.Name == dateModifiedPropertyName)
					dateModifiedPropertyDescriptor = d;

				if (d.Name != d.DisplayName)
					_namedDescriptors.Add(d);
			}
		}

		/// <summary>
		/// A later call for the same field replaces an earlier one. BindingInfo.ConvertInfo is
		/// copied when bindings are built, so a call made after InitWritableFields only affects
		/// GetParamValue.
		/// </summary>
		protected void AddConvertInfo(ConvertInfo info)
		{
			mapper.ConvertInfos[info.FieldName] = info;
		}

		/// <summary>
		/// Produces "insert into T([A],[B]) values(p1,p2)". The first iteration only arms the
		/// separator, so commas fall between items and never lead. GenerateInsertCommand enumerates
		/// the same Hashtable values, so columns and parameters come out in the same order.
		/// </summary>
		private void InitInsertCommandText()
		{
			lock (this)
			{
				if (_writableBindedFields == null)
					InitWritableFields();

				StringBuilder columns = new StringBuilder("insert into ");
				columns.Append(TableName);
				columns.Append("(");
				StringBuilder values = new StringBuilder(" values(");
				string initial = null;
				foreach (BindingInfo info in _writableBindedFields.Values)
				{
					if (initial == null)
					{
						initial = ",";
					}
					else
					{
						columns.Append(initial);
						values.Append(initial);
					}
					columns.Append("[");
					columns.Append(info.DatabaseFieldName);
					columns.Append("]");
					values.Append(DbProvider.ParameterDeclaration(info.DatabaseFieldName));
				}
				columns.Append(")");
				values.Append(")");
				_insertSqlCommandText = columns.ToString() + values.ToString();
			}
		}

		/// <summary>
		/// Columns come straight from the parameter names, without brackets and without the mapping
		/// scheme, so callers pass database column names.
		/// </summary>
		private string GenerateInsertCommandText(IParamSet Params)
		{
			StringBuilder columns = new StringBuilder("insert into ");
			columns.Append(TableName);
			columns.Append("(");
			StringBuilder values = new StringBuilder(" values(");
			string initial = null;

			foreach (ParamSet.SingleParamSet p in Params)
			{
				if (initial == null)
				{
					initial = ",";
				}
				else
				{
					columns.Append(initial);
					values.Append(initial);
				}
				columns.Append(p.Name);
				values.Append(DbProvider.ParameterDeclaration(p.Name.ToString()));
			}
			columns.Append(")");
			values.Append(")");
			return columns.ToString() + values.ToString();
		}

		/// <summary>
		/// Produces "delete [AL] from T [AL]", where the alias is built by GetAlias. The where
		/// clause is appended per call by GenerateDeleteCommand.
		/// </summary>
		private void InitDeleteCommandText()
		{
			lock (this)
			{
				StringBuilder commandText = new StringBuilder("delete ");
				commandText.Append(GetAlias());
				commandText.Append(" from ");
				commandText.Append(TableName);
				commandText.Append(" ");
				commandText.Append(GetAlias());
				_deleteSqlCommandText = commandText.ToString();
			}
		}

		private IDbCommand GenerateInsertCommand(object obj)
		{
			if (_insertSqlCommandText == null)
				InitInsertCommandText();

			IDbCommand command = DbProvider.GetCommand(_insertSqlCommandText);

			// Each parameter is typed by its column type and named with eta plus the column name,
			// matching the declarations in the cached text.
			foreach (BindingInfo info in _writableBindedFields.Values)
			{
				object fieldValue = DataMapper.GetObjectFieldValue(obj, info, true);
				IDbDataParameter parameter = DbProvider.CreateParameter(eta + info.DatabaseFieldName, info.DatabaseFieldType);
				command.Parameters.Add(parameter);

				parameter.Value = fieldValue.ParamValue();
			}

			return command;
		}

		private IDbCommand GenerateInsertCommand(IParamSet Params)
		{
			IDbCommand command = DbProvider.GetCommand(GenerateInsertCommandText(Params));
			
			foreach (ParamSet.SingleParamSet info in Params)
			{
				object fieldValue = info.Value;
				// The parameter type comes from the runtime type of the supplied value, not from
				// the column metadata.
				IDbDataParameter parameter = DbProvider.CreateParameter(eta + info.Name, fieldValue.GetType());
				command.Parameters.Add(parameter);

				parameter.Value = GetParamValue(fieldValue, info.Name);
			}

			return command;
		}

		/// <summary>
		/// If a ConvertInfo with a back-conversion method is registered for the field, the value is
		/// converted before ParamValue is applied.
		/// </summary>
		private object GetParamValue(object fieldValue, string fieldName)
		{
			ConvertInfo info = mapper.ConvertInfos[fieldName];
			if (info != null && info.StaticBackConvertMethod != null)
				return info.StaticBackConvertMethod(fieldValue).ParamValue();
			else
				return fieldValue.ParamValue();
		}

		/// <summary>
		/// The key value is unboxed to long, so the key field must hold a long; any other boxed
		/// type throws InvalidCastException.
		/// </summary>
		private IDbCommand GenerateDeleteCommand(DomainObject obj)
		{
			if (keyBindingInfo == null)
			{
				InitWritableFields();
			}

			long id = (long)DataMapper.GetObjectFieldValue(obj, keyBindingInfo);
			return GenerateDeleteCommand(id);
		}

		private IDbCommand GenerateDeleteCommand(long id)
		{
			ParamSet Params = new ParamSet(KeyIdName, id);
			return GenerateDeleteCommand(Params);
		}

		/// <summary>
		/// Refuses an empty or null set, so this builder never yields a delete without a where
		/// clause. " where " is appended once, on the first item; the conditions themselves come
		/// from GetParameterString with the table alias.
		/// </summary>
		private IDbCommand GenerateDeleteCommand(IParamSet Params)
		{
			if (Params == null || Params.Count == 0)
			{
				throw new Exception("Необходимо задать параметры для комманды удаления");
			}

			if (_deleteSqlCommandText == null)
				InitDeleteCommandText();

			IDbCommand command = DbProvider.GetCommand("");
			StringBuilder sb = new StringBuilder(_deleteSqlCommandText);

			string sep = " where ";

			foreach (ParamSet.SingleParamSet item in Params)
			{
				object val = item.Value;
				// Raises the item's index until its parameter name is unused, so a field named
				// twice in the set gets two distinct parameters.
				while (command.Parameters.Contains(eta + item.NameWithIndex))
					item.ParamIndex++;

				// A null value gets no parameter, as in PrepareCommand; its text is "is null".
				if (val != null)
				{
					IDbDataParameter param = DbProvider.CreateParameter(eta + item.NameWithIndex, val.GetType());
					param.Value = val;

					command.Parameters.Add(param);
				}

				sb.Append(sep);
				sep = "";
			}

			sb.Append(((IParamSetInternal)Params).GetParameterString(DbProvider, GetAlias()));

			command.CommandText = sb.ToString();

			return command;
		}

		/// <summary>
		/// If the object reports its changed fields, only those are set; an empty report falls back
		/// to all writable fields. Names without a writable binding, such as the key, are skipped.
		/// The method returns null when nothing can be set, and UpdateUniversal then treats the
		/// update as zero rows affected. The where clause uses PrimaryKey, or AltUniqueKey when
		/// requested and assigned.
		/// </summary>
		private IDbCommand GenerateUpdateCommand(DomainObject obj, bool UseAltUniqueKey)
		{
			if (_writableBindedFields == null)
			{
				InitWritableFields();
			}

			IDbCommand command = DbProvider.GetCommand("");

			StringBuilder sb = new StringBuilder("update ");
			sb.Append(TableName);
			sb.Append(" set ");

			// playing with fields to be updated
			ICollection keys;
			ISupportUpdatedFieldNames executiveObj = obj as ISupportUpdatedFieldNames;
			if (executiveObj != null)
				keys = executiveObj.GetUpdatedFields();
			else
				keys = _writableBindedFields.Keys;

			if (keys.Count == 0)
				keys = _writableBindedFields.Keys;

			if (keys.Count == 0)
				return null;

			// end playing with fields to be updated
			string sep = null;
			foreach (string key in keys)
			{
				BindingInfo info = _writableBindedFields[key] as BindingInfo;
				if (info != null)
				{
					if (sep == null)
						sep = ",";
					else
						sb.Append(sep);

					sb.Append("[");
					sb.Append(info.DatabaseFieldName);
					sb.Append("]");
					sb.Append("=");
					sb.Append(DbProvider.ParameterDeclaration(info.DatabaseFieldName));
					object fieldValue = DataMapper.GetObjectFieldValue(obj, info, true).ParamValue();

					IDbDataParameter parameter = DbProvider.CreateParameter(eta + info.DatabaseFieldName, info.DatabaseFieldType);
					parameter.Value = fieldValue;
					command.Parameters.Add(parameter);
				}
			}

			if (sep == null)
				return null;

			Index index = PrimaryKey;
			if (UseAltUniqueKey && AltUniqueKey != null)
				index = AltUniqueKey;

			AddUpdateWhereParams(obj, command, index, sb);

			command.CommandText = sb.ToString();

			return command;
		}

		protected void AddUpdateWhereParams(object obj, IDbCommand command, Index index, StringBuilder sb)
		{
			string sep = " where ";
			for (int i = 0; i < index.Members.Length; i++)
			{
				string fieldName = index.Members[i];
				string dbFieldName = fieldName;
				if (!index.UseProperties)
				{
					BindingInfo reverseBindingInfo = DataMapper.BindedFields[fieldName];
					dbFieldName = reverseBindingInfo.DatabaseFieldName;
				}
				sb.Append(sep);
				sep = " and ";
				sb.Append(dbFieldName);
				sb.Append("=");
				string paramName = DbProvider.ParameterDeclaration(dbFieldName);
				sb.Append(paramName);
				if (!command.Parameters.Contains(paramName))
				{
					IDbDataParameter parameter = DbProvider.CreateParameter(paramName, index.MemberTypes[i]);
					object value;
					if (index.UseProperties)
						value = PropertyAccessHelper.GetValue(obj, fieldName);
					else
						value = DataMapper.GetObjectFieldByName(obj, fieldName);

					parameter.Value = value.ParamValue();
					command.Parameters.Add(parameter);
				}
			}
		}

		/// <summary>
		/// Returns early only when bindings exist and are non-empty. A table whose columns match no
		/// fields is queried again on every call. "where 1 = 0" returns no rows, only the column
		/// schema.
		/// </summary>
		private void InitWritableFields()
		{
			if (_writableBindedFields != null && _writableBindedFields.Count > 0)
				return;

			IDbCommand command = DbProvider.GetCommand("select * from " + TableName + "  where 1 = 0");
			DbProvider.OpenConnection(command.Connection);

			IDataReader reader = null;
			try
			{
				reader = command.ExecuteReader();
				InitWritableFields(reader);
			}
			finally
			{
				if (reader != null && !reader.IsClosed)
					reader.Close();

				DbProvider.CloseConnection(command.Connection);
			}
		}

		/// <summary>
		/// Each column name is mapped to a field name, which is searched with DeclaredOnly on
		/// ObjectType and then on its base types, up to mapperFieldAccessDepth levels. With depth
		/// 2, a field declared on the direct base class is also found. Columns with no field are
		/// ignored. The column equal to keyIdName becomes keyBindingInfo instead of a writable
		/// binding. Two columns mapping to the same field name make Hashtable.Add throw
		/// ArgumentException.
		/// </summary>
		private void InitWritableFields(IDataReader reader)
		{
			_writableBindedFields = new Hashtable();
			int fieldCount = reader.FieldCount;
			for (int i = 0; i < fieldCount; i++)
			{
				string databaseFieldName = reader.GetName(i);
				Type databaseFieldType = reader.GetFieldType(i);

				/// добавлено преобразование, связанное с разными стилями именования в БД
				string fieldName = mapper.Map(databaseFieldName);

				Type type = ObjectType;
				int depth = mapperFieldAccessDepth;
				FieldInfo fieldInfo = null;
				while (fieldInfo == null && depth > 0)
				{
					depth--;
					fieldInfo = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
					type = type.BaseType;
				}

				if (fieldInfo != null)
				{
					BindingInfo info = new BindingInfo(databaseFieldName, fieldName, fieldInfo.FieldType, databaseFieldType);
					info.ConvertInfo = mapper.ConvertInfos[fieldName];
					if (keyIdName == databaseFieldName)
					{
						keyBindingInfo = info;
					}
					else
					{
						_writableBindedFields.Add(fieldName, info);
					}
				}
			}
		}

		/// <summary>
		/// When references are to be loaded, the joined form is used; otherwise it is "select *
		/// from View [AL]".
		/// </summary>
		protected string GenerateSelectFromClause()
		{
			if (listWithRefs && Refs != null)
				return GenerateSelectFromClauseWithRefs();

			return "select " + GetSelectFields() + " from " + ViewName + " " + GetAlias();
		}

		public string GetSelectFields()
		{
			return " * ";
		}

		/// <summary>
		/// Compose alias from 2 first characters of table name wrapped in brackets
		/// </summary>
		/// <returns></returns>
		private string GetAlias()
		{
			// Uses the first two characters of the table object name, so "ORDERS" gives "[OR]". A
			// name shorter than two characters makes Substring throw.
			return "[" + tableNameDbObject.ObjectName.Substring(0, 2) + "]";
		}

		private string GetIndexedAlias(int aliasIndex)
		{
			return "[" + tableNameDbObject.ObjectName.Substring(0, 2) + aliasIndex.ToString() + "]";
		}

		/// <summary>
		/// Builds the FROM part recursively. This view gets the first unused alias in the shared
		/// aliasesUsed collection; if "[OR]" is taken it tries "[OR1]", then "[OR2]". For a joined
		/// level, the text is " left join View [OR1] (nolock) on [OR1].KEY = parentAlias.Property".
		/// Each reference with NeedLoad adds the referenced DALC's own joins, in Refs order. That
		/// order is the same one LoadRefs walks, so the column blocks of "select *" line up with
		/// the reader offsets.
		/// </summary>
		public string GetFromClause(string joinFrom, string joinOn, StringCollection aliasesUsed)
		{
			string noLock = "(nolock)";
			string leftJoin = " left join ";
			string on = " on ";
			string eq = " = ";
			string dot = ".";
			string space = " ";
			int aliasIndex = 0;

			string currentAlias = GetAlias();
			while (aliasesUsed.Contains(currentAlias))
				currentAlias = GetIndexedAlias(++aliasIndex);

			aliasesUsed.Add(currentAlias);

			StringBuilder ret = new StringBuilder();

			ret.Append(joinFrom);
			ret.Append(space);
			ret.Append(ViewName);
			ret.Append(space);
			ret.Append(currentAlias);
			ret.Append(space);
			ret.Append(noLock);

			if (joinFrom != "from")
			{
				ret.Append(on);
				ret.Append(currentAlias);
				ret.Append(dot);
				ret.Append(KeyIdName);
				ret.Append(eq);
				ret.Append(joinOn);
			}

			InitWritableFields();

			foreach (BusinessEntityReference reference in Refs)
			{
				if(reference.NeedLoad)
				{
					string referencePropertyName = reference.PropertyName;
					BusinessLogicBase referenceBL = (BLProvider.Instance.GetBL(reference.RefObjectBlType) as BusinessLogicBase);
					DALCBase referenceDALC = referenceBL.mainDALC;
					referenceBL.mainDALC.InitMapper();
					ret.Append(referenceDALC.GetFromClause(leftJoin, currentAlias + dot + referencePropertyName, aliasesUsed));
				}
			}

			return ret.ToString();
		}

		protected string GenerateSelectFromClauseWithRefs()
		{
			return "select " + GetSelectFields() + " " + GetFromClause("from", null, new StringCollection());
		}

		/// <summary>
		/// Adds " where " only when the set has at least one item, so a non-empty but conditionless
		/// set and an empty set give different text; GetLinkedList relies on this. Null values get
		/// no parameter, and their condition text comes from GetParameterString.
		/// </summary>
		private void PrepareCommand(IDbCommand cmd, IParamSet Params)
		{
			StringBuilder sb = new StringBuilder(GenerateSelectFromClause());

			if (Params != null)
			{
				bool NeedWhere = false;
				foreach (ParamSet.SingleParamSet item in Params)
				{
					if (!NeedWhere)
						sb.Append(" where ");
					NeedWhere = true;
					while (cmd.Parameters.Contains(eta + item.NameWithIndex))
						item.ParamIndex++;
					if (item.Value != null)
					{
						IDbDataParameter param = DbProvider.CreateParameter(eta + item.NameWithIndex, item.Value.GetType());
						param.Value = item.Value;
						cmd.Parameters.Add(param);
					}
				}

				sb.Append(((IParamSetInternal)Params).GetParameterString(DbProvider, GetAlias()));
			}
			cmd.CommandText = sb.ToString();
		}

		private void CheckMapper()
		{
			if (dataMapper == null)
				InitMapper();
		}

		/// <summary>
		/// Rebuilds the mapper when the reader's column count differs from the one it was built
		/// for. With ListWithRefs set this check is skipped, because joined readers are wider than
		/// the view by design. For example, a mapper built on 5 columns is rebuilt for a 7-column
		/// reader only when references are off.
		/// </summary>
		private void CheckMapper(IDataReader _reader)
		{
			if (dataMapper == null || (dataMapper.ReaderFieldCount != _reader.FieldCount && !listWithRefs))
				InitMapper(_reader);
		}

		public void InitMapper(IDataReader reader)
		{
			dataMapper = DataMapperFactory.Instance.GetDataMapper(objectType, reader, mapper, mapperFieldAccessDepth);
		}

		/// <summary>
		/// Reads the view's schema, while InitWritableFields reads the table's. Loading therefore
		/// binds view columns, and writing binds table columns.
		/// </summary>
		public void InitMapper()
		{
			if (dataMapper != null)
				return;

			IDbCommand command = DbProvider.GetCommand("select * from " + ViewName + " where 1 = 0");
			DbProvider.OpenConnection(command.Connection);

			IDataReader _reader = null;
			try
			{
				_reader = command.ExecuteReader();
				InitMapper(_reader);
			}
			finally
			{
				if (_reader != null && !_reader.IsClosed)
					_reader.Close();

				DbProvider.CloseConnection(command.Connection);
			}
		}

		private void LoadDetails(IList list)
		{
			foreach (object o in list)
			{
				LoadDetails(o);
			}
		}

		/// <summary>
		/// For each registered detail, the detail table is filtered on a column with the same name
		/// as this table's key column, equal to this object's key value. Details are loaded with
		/// lazyLoad false, so their own details load too, and this object is passed as their
		/// parent.
		/// </summary>
		private void LoadDetails(object obj)
		{
			if (keyBindingInfo == null)
				InitWritableFields();

			foreach(DetailDALCInfo detailDALCInfo in detailDALCInfos)
			{
				IList details = detailDALCInfo.Dalc.LoadUniversal(new ParamSet(keyBindingInfo.DatabaseFieldName, DataMapper.GetObjectFieldValue(obj, keyBindingInfo, true).ParamValue()), false, obj);
				SetObjectDetails(obj, detailDALCInfo.FieldName, details);
			}
		}

		private void SetObjectDetails(object obj, string detailsFieldName, IList details)
		{
			DataMapper.SetObjectFieldByName(obj, detailsFieldName, details);
		}

		private IList GetObjectDetails(object obj, string detailsFieldName)
		{
			return DataMapper.GetObjectFieldByName(obj, detailsFieldName) as IList;
		}

		private Type objectType;

		private BindingInfo keyBindingInfo;

		/// <summary>
		/// Chooses the property whose declared type exactly equals the parent's runtime type. There
		/// is no break, so the last match wins. The descriptor is cached only when one is found; if
		/// none matches, the search repeats on every call.
		/// </summary>
		public void SetParent(object obj, object parent)
		{
			if (parentDescriptor == null)
			{
				PropertyDescriptorCollection props = PropertyAccessHelper.GetPropertyDescriptors();
				foreach (PropertyDescriptor descriptor in props)
				{
					if (descriptor.PropertyType == parent.GetType())
						parentDescriptor = descriptor;
				}
			}

			if (parentDescriptor != null)
				parentDescriptor.SetValue(obj, parent);
		}

		public object LoadObject(IDataRecord _reader, ref int readerOffset)
		{
			return LoadObject(_reader, ref readerOffset, ListWithRefs);
		}

		/// <summary>
		/// The mapper reads this object's columns starting at readerOffset. With references, the
		/// offset moves past those columns, and LoadRefs then consumes each joined block. For
		/// example, 5 own columns at offset 0 followed by a reference with 3 columns leave the
		/// offset at 8 on return.
		/// </summary>
		public object LoadObject(System.Data.IDataRecord _reader, ref int readerOffset, bool withRefs)
		{
			CheckMapper();
			object obj = DataMapper.LoadObject(_reader, readerOffset);
			if (withRefs)
			{
				readerOffset += DataMapper.ReaderFieldCount;
				readerOffset = LoadRefs(obj, _reader, readerOffset);
			}
			return obj;
		}

		public IList LoadUniversal(IDataReader _reader)
		{
			return LoadUniversal(_reader, null);
		}

		/// <summary>
		/// Builds the result in a new bindable list from EmptyList and skips rows the mapper
		/// returns as null. The reader is closed here, after the last row.
		/// </summary>
		public IList LoadUniversal(IDataReader _reader, object parent)
		{
			IList result = EmptyList;

			CheckMapper(_reader);
			while (_reader.Read())
			{
				int readerOffset = 0;
				object obj = LoadObject(_reader, ref readerOffset);
				if (obj != null)
				{
					if (parent != null)
						SetParent(obj, parent);

					result.Add(obj);
				}
			}
			_reader.Close();
			return result;
		}

		public object GetObject(IParamSet Params)
		{
			return GetObject(Params, true);
		}
		/// <summary>
		/// Returns null both when nothing matches and when more than one row matches; two rows give
		/// null.
		/// </summary>
		public object GetObject(IParamSet Params, bool lazyLoad)
		{
			IList list = LoadUniversal(Params, lazyLoad);

			if (list.Count != 1)
				return null;

			return list[0];
		}

		public object GetObject(long id)
		{
			return GetObject(id, true);
		}
		public object GetObject(long id, bool lazyLoad)
		{
			ParamSet Params = new ParamSet(KeyIdName, id);

			return GetObject(Params, lazyLoad);
		}

		public IList LoadUniversal(IParamSet Params)
		{
			return LoadUniversal(Params, true);
		}

		public IList LoadUniversal(IParamSet Params, bool lazyLoad)
		{
			return LoadUniversal(Params, lazyLoad, null);
		}

		/// <summary>
		/// Details load only after the main reader and connection are closed, so each detail query
		/// opens its own connection.
		/// </summary>
		public IList LoadUniversal(IParamSet Params, bool lazyLoad, object parent)
		{
			CheckMapper();

			IDbCommand command = DbProvider.GetCommand("");

			PrepareCommand(command, Params);
			DbProvider.OpenConnection(command.Connection);

			IDataReader reader = null;
			IList result;

			try
			{
				reader = command.ExecuteReader();

				result = LoadUniversal(reader, parent);
			}
			finally
			{
				if (reader != null && !reader.IsClosed)
					reader.Close();

				DbProvider.CloseConnection(command.Connection);
			}

			if (!lazyLoad)
				LoadDetails(result);

			return result;
		}

		private void CacheRefObject(string key, RefCacheObject refCacheObject)
		{
			if (ReferenceManager.Instance.IsCaching)
				ReferenceManager.Instance.RefsCache[key] = refCacheObject;
		}

		private RefCacheObject GetRefCacheObject(string key)
		{
			return ReferenceManager.Instance.IsCaching ? ReferenceManager.Instance.RefsCache[key] as RefCacheObject : null;
		}

		/// <summary>
		/// Each reference with NeedLoad reads its block from the same row through its DALC, with
		/// nested references, which advances offset. An object that is not a BusinessObject throws
		/// when Refs is set. A reference whose id equals boxed 0L is treated as unset and skipped
		/// after its columns are consumed, so later blocks stay aligned. On a cache hit, the cached
		/// object is reused in a new reference instance, and the one just read is dropped. The
		/// resulting array replaces the object's References.
		/// </summary>
		public int LoadRefs(object obj, IDataRecord data, int initOffset)
		{
			int offset = initOffset;
			if (Refs == null)
				return offset;

			ArrayList refInstances = new ArrayList();
			BusinessObject businessObject = obj as BusinessObject;

			if (businessObject == null)
				throw new SystemException("Объект " + obj.ToString() + " не является бизнесс объектом и не может участвовать в обмене данными");

			for (int i = 0; i < Refs.Length; i++)
			{
				if (Refs[i].NeedLoad == true)
				{
					BusinessLogicBase refBusinessLogicBase = BLProvider.Instance.GetBL(Refs[i].RefObjectBlType) as BusinessLogicBase;
					DALCBase refDALC = refBusinessLogicBase.mainDALC;
					object refObject = refDALC.LoadObject(data, ref offset, true);

					// The key joins the referenced BL type and the reference's identifying value
					// with "#".
					string cacheKey = Refs[i].RefObjectBlType + "#" + Refs[i].GetRefIdentifyValue(refObject);
					RefCacheObject refCacheObject = GetRefCacheObject(cacheKey);
					if (refCacheObject == null)
					{
						// проверка на неопределенную ссылку 
						if (refDALC.GetIdValue(refObject).Equals(0L))
							continue;

						refCacheObject = new RefCacheObject();
						refCacheObject.businessEntityReferenceInstance = new BusinessEntityReferenceInstance(Refs[i]);
						refCacheObject.bl = refBusinessLogicBase;
						refCacheObject.dalc = refDALC;
						refCacheObject.businessEntityReferenceInstance.RefObject = refObject;

						refBusinessLogicBase.LoadUntypedRefs(businessObject);
						CacheRefObject(cacheKey, refCacheObject);
					}
					else
					{
						refObject = refCacheObject.businessEntityReferenceInstance.RefObject;
						refCacheObject = new RefCacheObject();
						refCacheObject.businessEntityReferenceInstance = new BusinessEntityReferenceInstance(Refs[i]);
						refCacheObject.businessEntityReferenceInstance.RefObject = refObject;
					}

					refInstances.Add(refCacheObject.businessEntityReferenceInstance);
				}
			}

			businessObject.References = (IBusinessEntityReferenceInstance[])refInstances.ToArray(typeof(IBusinessEntityReferenceInstance));
			return offset;
		}

		/// <summary>
		/// Inserts the given name/value pairs as they are. Unlike the object overload, it does not
		/// check ViewOnly, stamp dates or cascade to details.
		/// </summary>
		public void InsertUniversal(IParamSet Params)
		{
			CheckMapper();

			IDbCommand command = GenerateInsertCommand(Params);
			ExecuteCommandInContext(command, null);
		}

		/// <summary>
		/// In ViewOnly mode it returns the object untouched. Otherwise it stamps the date, inserts,
		/// reads the new identity back into the key field, and then inserts each detail whose flags
		/// include Insert and whose DALC is not ViewOnly. Every detail first gets this identity in
		/// its parent field. A missing parent field name is filled with this key's field name and
		/// stored back in the info, so later calls reuse it.
		/// </summary>
		public DomainObject InsertUniversal(DomainObject obj)
		{
			if (UpdateMode == UpdateMode.ViewOnly)
			{
				return obj;
			}

			CheckMapper();

			SetDateModified(obj);

			IDbCommand command = GenerateInsertCommand(obj);
			long identity;
			try
			{
				identity = ExecuteCommandReturnIdentity(command, obj);
				DataMapper.SetObjectFieldValue(obj, keyBindingInfo, identity);
			}
			catch (Exception e)
			{
				Exception exception = e;
				
				if (sqlErrorConvertor != null)
					exception = sqlErrorConvertor.Convert(e, obj);

				throw exception;
			}

			if (NeedPersistDetails(obj))
			{
				foreach(DetailDALCInfo detailDALCInfo in detailDALCInfos)
				{
					if ((detailDALCInfo.ModificationFlags & ModificationFlags.Insert) == ModificationFlags.Insert && detailDALCInfo.Dalc.UpdateMode != UpdateMode.ViewOnly)
					{
						detailDALCInfo.Dalc.CheckMapper();

						IList listDetails = GetObjectDetails(obj, detailDALCInfo.FieldName);
						if (listDetails != null)
						{
							foreach (DomainObject detailObject in listDetails)
							{
								if (detailDALCInfo.ParentFieldName == null)
									detailDALCInfo.ParentFieldName = keyBindingInfo.ObjectFieldName;
								detailDALCInfo.Dalc.DataMapper.SetObjectFieldByName(detailObject, detailDALCInfo.ParentFieldName, identity);

								detailDALCInfo.Dalc.Insert(detailObject);
							}
						}
					}
				}
			}

			return obj;
		}
		
		/// <summary>
		/// Cascade hook. By default it is true whenever any detail is registered. The id and
		/// parameter delete overloads pass null because they have no object.
		/// </summary>
		protected virtual bool NeedPersistDetails(object obj)
		{
			return detailDALCInfos.Count > 0;
		}

		private int ExecuteCommandInContext(IDbCommand command, object context)
		{
			return ExecuteCommandInContext(command, context, true);
		}

		/// <summary>
		/// Returns the number of affected rows. The context object is passed to the error
		/// convertor, so converted messages can refer to the entity. The connection is closed
		/// unless closeConnection is false; the overload shown always passes true.
		/// </summary>
		private int ExecuteCommandInContext(IDbCommand command, object context, bool closeConnection)
		{
			DbProvider.OpenConnection(command.Connection);

			try
			{
				return command.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				Exception exception = e;
				
				if (sqlErrorConvertor != null)
					exception = sqlErrorConvertor.Convert(e, context);

				throw exception;
			}
			finally
			{
				if (closeConnection)
					DbProvider.CloseConnection(command.Connection);
			}
		}

		/// <summary>
		/// The command text is appended to, so the command can run only once. SQL Server returns
		/// SCOPE_IDENTITY as a decimal, which is cast to long; an int result is widened. A NULL
		/// result, as when the table has no identity column, arrives as DBNull and throws.
		/// </summary>
		private long ExecuteCommandReturnIdentity(IDbCommand command, object contextObj)
		{
			try
			{
				#region identity = ExecuteScalar(insert ... select SCOPE_IDENTITY())

				// SCOPE_IDENTITY is read in the insert's own batch, so it is the key this insert
				// made, not one made by another session or by a trigger on the table.
				command.CommandText += " select SCOPE_IDENTITY()";
				DbProvider.OpenConnection(command.Connection);

				object objIdentity;
				try
				{
					objIdentity = command.ExecuteScalar();
				}
				catch (Exception e)
				{
					Exception exception = e;

					if (sqlErrorConvertor != null)
						exception = sqlErrorConvertor.Convert(e, contextObj);

					throw exception;
				}
				if (objIdentity is int)
				{
					return (int)objIdentity;
				}
				else if (objIdentity is decimal)
				{
					return (long)(decimal)objIdentity;
				}
				else
					throw new Exception("Таблица " + tableName + " не содержит identity поля");
				#endregion
			}
			finally
			{
				DbProvider.CloseConnection(command.Connection);
			}
		}

		/// <summary>
		/// In ViewOnly mode nothing is deleted. Detail rows are deleted before the parent row,
		/// filtered on the column named like this table's key column, and only for details flagged
		/// for Delete whose DALC is not ViewOnly.
		/// </summary>
		public void DeleteUniversal(DomainObject obj)
		{
			if (UpdateMode == UpdateMode.ViewOnly)
			{
				return;
			}

			if (NeedPersistDetails(obj))
			{
				if (keyBindingInfo == null)
					InitWritableFields();

				foreach(DetailDALCInfo detailDALCInfo in detailDALCInfos)
				{
					if (detailDALCInfo.Dalc.UpdateMode != UpdateMode.ViewOnly && (detailDALCInfo.ModificationFlags & ModificationFlags.Delete) == ModificationFlags.Delete)
						detailDALCInfo.Dalc.Delete(new ParamSet(keyBindingInfo.DatabaseFieldName, DataMapper.GetObjectFieldValue(obj, keyBindingInfo, true)));
				}
			}

			CheckMapper();

			IDbCommand command = GenerateDeleteCommand(obj);
			ExecuteCommandInContext(command, obj);
		}

		/// <summary>
		/// Detail DALCs are called without checking their mode here, but each one's own
		/// DeleteUniversal returns early when it is ViewOnly.
		/// </summary>
		public void DeleteUniversal(long id)
		{
			if (UpdateMode == UpdateMode.ViewOnly)
			{
				return;
			}
			if (NeedPersistDetails(null))
			{
				if (keyBindingInfo == null)
					InitWritableFields();

				foreach (DetailDALCInfo detailDALCInfo in detailDALCInfos)
				{
					if ((detailDALCInfo.ModificationFlags & ModificationFlags.Delete) == ModificationFlags.Delete)
						detailDALCInfo.Dalc.Delete(new ParamSet(keyBindingInfo.DatabaseFieldName, id));
				}
			}

			CheckMapper();

			IDbCommand command = GenerateDeleteCommand(id);
			ExecuteCommandInContext(command, null);
		}

		/// <summary>
		/// When details exist, it loads the matching objects and deletes each one through the
		/// virtual Delete, so every cascade runs. Otherwise it issues one delete with the given
		/// conditions.
		/// </summary>
		public void DeleteUniversal(IParamSet Params)
		{
			if (UpdateMode == UpdateMode.ViewOnly)
			{
				return;
			}
			if (NeedPersistDetails(null))
			{
				IList list = LoadUniversal(Params);
				foreach (DomainObject itemObj in list)
				{
					Delete(itemObj);
				}
				return;
			}

			CheckMapper();

			IDbCommand command = GenerateDeleteCommand(Params);
			ExecuteCommandInContext(command, null);
		}

		/// <summary>
		/// Member names are treated as column names, mapped to field names through the scheme, and
		/// given the member type as both field and column type. A null alternate key gives an empty
		/// array, so no exclusion condition is built from it.
		/// </summary>
		private void InitAltUniqueKey()
		{
			if (altUniqueKey == null)
			{
				altUniqueKeyBindingInfo = new BindingInfo[0];
				return;
			}

			altUniqueKeyBindingInfo = new BindingInfo[altUniqueKey.Members.Length];

			for (int i = 0; i < altUniqueKey.Members.Length; i++)
			{
				string aliasName = altUniqueKey.Members[i];
				string fieldName = mapper.Map(aliasName);
				Type type = altUniqueKey.MemberTypes[i];
				altUniqueKeyBindingInfo[i] = new BindingInfo(aliasName, fieldName, type, type);
			}
		}

		/// <summary>
		/// InsertOnly skips the update. Any other mode updates by the primary or alternate key, and
		/// when no row is affected and the mode is not UpdateOnly, the object is inserted. A null
		/// command counts as zero rows. For each detail flagged for Update, every listed detail
		/// gets the parent key and is updated by its own DALC's mode. Then the detail rows of this
		/// parent that are not in the list are deleted. For parent 10 with details 1 and 2 this
		/// deletes where KEY=10 and ID&lt;&gt;1 and ID&lt;&gt;2. A null list keeps only the parent
		/// condition, so every detail row of that parent is deleted.
		/// </summary>
		public void UpdateUniversal(DomainObject obj)
		{
			if (UpdateMode == UpdateMode.ViewOnly)
			{
				return;
			}

			CheckMapper();

			SetDateModified(obj);

			int res = 0;

			if (updateMode != UpdateMode.InsertOnly)
			{
				IDbCommand command = GenerateUpdateCommand(obj, updateMode == UpdateMode.UseAltUniqueKey);
				if (command != null)
					res = ExecuteCommandInContext(command, obj);
			}

			if (res == 0 && updateMode != UpdateMode.UpdateOnly)
			{
				Insert(obj);
			}

			if (NeedPersistDetails(obj))
			{
				object identity = GetIdValue(obj);
				foreach(DetailDALCInfo detailDALCInfo in detailDALCInfos)
				{
					if ((detailDALCInfo.ModificationFlags & ModificationFlags.Update) == ModificationFlags.Update)
					{
						//Parameters required for delete
						ParamSet Params = new ParamSet(this.KeyIdName, identity);

						if (detailDALCInfo.Dalc.UpdateMode != UpdateMode.ViewOnly)
						{
							IList listDetails = GetObjectDetails(obj, detailDALCInfo.FieldName);
							if (listDetails != null)
							{
								foreach (DomainObject detailObject in listDetails)
								{
									if (detailDALCInfo.ParentFieldName == null)
										detailDALCInfo.ParentFieldName = keyBindingInfo.ObjectFieldName;

									detailDALCInfo.Dalc.DataMapper.SetObjectFieldByName(detailObject, detailDALCInfo.ParentFieldName, identity);
									detailDALCInfo.Dalc.Update(detailObject);
									if (detailDALCInfo.Dalc.updateMode == UpdateMode.UseAltUniqueKey)
									{
										//parameter check for delete parameter
										if (detailDALCInfo.Dalc.altUniqueKeyBindingInfo == null)
											detailDALCInfo.Dalc.InitAltUniqueKey();

										// ensure user collection should be replaced if it is non-empty
										ParamSet arg = null;
										for (int i = 0; i < detailDALCInfo.Dalc.altUniqueKeyBindingInfo.Length; i++)
										{
											object val = detailDALCInfo.Dalc.DataMapper.GetObjectFieldValue(detailObject, detailDALCInfo.Dalc.altUniqueKeyBindingInfo[i], true);
											if (arg == null)
												arg = new ParamSet(detailDALCInfo.Dalc.altUniqueKeyBindingInfo[i].DatabaseFieldName, Predicate.Equal, val.ParamValue());
											else
												arg.And(detailDALCInfo.Dalc.altUniqueKeyBindingInfo[i].DatabaseFieldName, Predicate.Equal, val.ParamValue());
										}

										if (arg != null)
											Params.AndNot(arg);
									}
									else
										Params.And(detailDALCInfo.Dalc.KeyIdName, Predicate.NotEqual, detailDALCInfo.Dalc.GetIdValue(detailObject));
								}
							}

							detailDALCInfo.Dalc.Delete(Params);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a new, empty bindable list on every access, using the descriptor set chosen by
		/// useNamedDescriptors.
		/// </summary>
		public virtual IList EmptyList
		{
			get
			{
				PropertyDescriptorCollectionEx emptyDescriptors;
				if (useNamedDescriptors == false)
					emptyDescriptors = _descriptors;
				else
					emptyDescriptors = _namedDescriptors;

				return new BindableArrayList(emptyDescriptors);
			}
		}

		public IList GetLinkedList(long linkId, string linkClassName, string linkFieldName, IParamSet Params, bool exclude)
		{
			ParamSet linkParams = new ParamSet(linkFieldName, linkId);
			return GetLinkedList(linkClassName, linkParams, Params, exclude);
		}

		#region GetShortList stuff

		IPropertyAccessHelper PropertyAccessHelper
		{
			get
			{
				if (propertyAccessHelper == null)
					propertyAccessHelper = PropertyAccessHelperFactory.Create(ObjectType);

				return propertyAccessHelper;
			}
		}

		/// <summary>
		/// Loads the link objects through another BL and reads each one's value named by this
		/// DALC's key column as a long. It then selects rows whose key is in that set, or not in it
		/// when exclude is true. With link ids 3 and 7 the text ends "KEY in (3,7)". An empty link
		/// list gives every row matching Params when excluding and an empty list otherwise. " where
		/// " or " and " is chosen from Params.Count, matching whether PrepareCommand has already
		/// opened a where clause.
		/// </summary>
		public IList GetLinkedList(string linkClassName, IParamSet linkParams, IParamSet Params, bool exclude)
		{
			IList linkedList = BLProvider.Instance.GetBL(linkClassName).GetList(linkParams);

			if (linkedList == null)
				return EmptyList;

			if (linkedList.Count == 0)
				return exclude ? LoadUniversal(Params) : EmptyList;

			IPropertyAccessHelper paHelper = PropertyAccessHelperFactory.Create(linkedList[0].GetType());

			long[] idValues = new long[linkedList.Count];
			string[] idStringValues = new string[linkedList.Count];
			for (int i = 0; i < linkedList.Count; i++)
			{
				idValues[i] = (long)paHelper.GetValue(linkedList[i], keyIdName);
				idStringValues[i] = idValues[i].ToString();
			}

			IDbCommand command = DbProvider.GetCommand("");

			if(Params == null)
				Params = new ParamSet();

			PrepareCommand(command, Params);

			if (Params.Count == 0)
				command.CommandText += " where ";
			else
				command.CommandText += " and ";

			command.CommandText += keyIdName;

			if (exclude)
				command.CommandText += " not ";

			command.CommandText += " in (" + string.Join(",", idStringValues) + ")";

			DbProvider.OpenConnection(command.Connection);

			IDataReader reader = null;
			IList result;

			try
			{
				reader = command.ExecuteReader();

				result = LoadUniversal(reader);
			}
			finally
			{
				if (reader != null && !reader.IsClosed)
					reader.Close();

				DbProvider.CloseConnection(command.Connection);
			}

			return result;
		}
		#endregion

		private DateTime GetCurrentDateTime()
		{
			return DateTime.Now;
		}

		private PropertyDescriptor dateModifiedPropertyDescriptor;

		/// <summary>
		/// Stamps local time, from DateTime.Now, only when the type has a property named
		/// DATE_MODIFIED.
		/// </summary>
		private void SetDateModified(object obj)
		{
			if (dateModifiedPropertyDescriptor != null)
				dateModifiedPropertyDescriptor.SetValue(obj, GetCurrentDateTime());
		}

		#region Fields & properties clean-up stuff

		// Fields
		private PropertyDescriptor parentDescriptor;
		/// <summary>
		/// Created lazily from the view's schema and reused by every load. CheckMapper(reader) can
		/// replace it when a reader's width differs.
		/// </summary>
		private IDataMapper dataMapper;
		private string tableName;
		private string viewName;
		/// <summary>
		/// Stays null until a parent's UpdateUniversal first needs it for alternate-key detail
		/// cleanup.
		/// </summary>
		private BindingInfo[] altUniqueKeyBindingInfo;

		#endregion
	}
}
