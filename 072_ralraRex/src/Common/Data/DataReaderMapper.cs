/*
 * Generates, with Reflection.Emit, a type derived from the target type. It has a static
 * InitObjectInstance(IDataRecord, int) that creates an instance and copies each mapped column into
 * its field, plus static Get/Set methods for accessible fields. The constructor runs InitLoader
 * once. InitLoader maps each column name through the mapping scheme, picks a conversion, records a
 * BindingInfo, emits the copy IL, bakes the type and binds delegates. LoadObject then calls the
 * loader for each record, and the by-name and BindingInfo accessors look up the getter and setter
 * dictionaries. Column/field type mismatches with no conversion are collected and thrown together
 * after the type is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Reflection.Emit;
using System.Diagnostics;

using ralraRex.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.Common.Data
{
	public class DataReaderMapper: IDataMapper
	{
		private Type coClassType;
		private LoaderDelegate loader;
		/// <summary>
		/// Keyed by field name without the "Get" prefix, filled by InitSetGetDelegates.
		/// </summary>
		private ClassValuedDictionary<string, FieldGetter> getterMethods = new ClassValuedDictionary<string, FieldGetter>();
		private ClassValuedDictionary<string, FieldSetter> setterMethods = new ClassValuedDictionary<string, FieldSetter>();
		private DALCBase.MappingScheme mappingScheme;
		private int hashCode;
		private Type objectType;

		private int readerFieldCount;
		/// <summary>
		/// Number of class levels, starting at ObjectType and going up through base types, whose
		/// declared fields get emitted accessors; 1 means only ObjectType's own fields.
		/// </summary>
		private int fieldAccessDepth = 1;

		private string[] bindedFieldNames;
		private ClassValuedDictionary<string, BindingInfo> bindedFields;
		

		private IDataReader reader;

		#region properties
		public int FieldAccessDepth
		{
			get{ return fieldAccessDepth; }
			set{ fieldAccessDepth = value; }
		}

		public Type ObjectType
		{
			get{ return objectType; }
		}

		/// <summary>
		/// Names come out in the enumeration order of bindedFields.Values, each being the database
		/// column name of a binding.
		/// </summary>
		private void InitBindedFieldNames()
		{
			// this little greasy hack converts binded fields vale from ClassValuedDictionary<string, BindingInfo>
			// to List<BindingInfo> 
			List<BindingInfo> bindings = new List<BindingInfo>(bindedFields.Values);

			bindedFieldNames = new string[bindedFields.Count];
			for (int i=0; i<bindedFieldNames.Length; ++i)
			{
				bindedFieldNames[i] = bindings[i].DatabaseFieldName;
			}
		}

		public string[] BindedFieldNames
		{
			get
			{
				// Built once on first read; later changes to bindedFields are not reflected.
				if (this.bindedFieldNames == null) InitBindedFieldNames();
				return bindedFieldNames;
			}
		}

		public int ReaderFieldCount
		{
			get{ return readerFieldCount; }
		}

		public ClassValuedDictionary<string, BindingInfo> BindedFields
		{
			get{ return bindedFields; }
		}
		#endregion properties

		/// <summary>
		/// hashCode is only used to make the emitted type name distinct inside the shared module.
		/// </summary>
		internal DataReaderMapper(Type objectType, IDataReader reader, DALCBase.MappingScheme mappingScheme, int hashCode, int fieldAccessDepth)
		{
			this.objectType = objectType;
			this.reader = reader;
			this.mappingScheme = mappingScheme;
			this.hashCode = hashCode;
			this.fieldAccessDepth = fieldAccessDepth;

			readerFieldCount = reader.FieldCount;
			InitLoader(reader);
		}

		/// <summary>
		/// readerOffset is added to every column index in the emitted code, so objects laid side by
		/// side in one record can be loaded; with offset 3, the field mapped from column 0 is read
		/// from record index 3.
		/// </summary>
		public object LoadObject(IDataRecord _reader, int readerOffset)
		{
			return loader(_reader, readerOffset);
		}
		
		/// <summary>
		/// Creates dynamic assembly with loader that setters appropriate fields
		/// </summary>
		/// <param name="reader"> IDataReader with fields that are mapped</param>
		private void InitLoader(IDataReader reader)
		{
			// Used as a set of column names that found no field; values are null.
			Hashtable unmappedFields = new Hashtable();

			loader = null;

			readerFieldCount = reader.FieldCount;

			bindedFields = new ClassValuedDictionary<string,BindingInfo>();

			// For ObjectType Order and hashCode 42 this gives "Mapper_Order42"; a negative hash
			// adds a minus sign.
			string TypeName = "Mapper_" + ObjectType.Name + hashCode.ToString();

			ModuleBuilder moduleBuilder = DataMapperFactory.Instance.GetModuleBuilder();

			TypeBuilder typeBuilder = moduleBuilder.DefineType(TypeName,
				TypeAttributes.Public,
				ObjectType);

			// The signature (IDataRecord, int) returning object must match LoaderDelegate, because
			// CreateDelegate binds to it after the type is created.
			MethodBuilder mb =
				typeBuilder.DefineMethod(
				"InitObjectInstance",
				MethodAttributes.Static | MethodAttributes.Public,
				CallingConventions.Standard,
				typeof(Object),
				new Type[]{typeof(IDataRecord), typeof(int)});

			ILGenerator il = mb.GetILGenerator();

			// Local 0 holds the new instance for the whole method and is returned at the end.
			il.DeclareLocal(typeof(Object));
			il.DeclareLocal(typeof(int));

			// The target type needs a parameterless instance constructor, public or not.
			il.Emit(OpCodes.Newobj, ObjectType.GetConstructor(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance, null, new Type[0], null));
			il.Emit(OpCodes.Stloc_0);

			MethodInfo readerIsDBNull = reader.GetType().GetMethod("IsDBNull");
			int fieldcount = reader.FieldCount;


			StringBuilder errorOutput = null;

			for(int i=0; i< fieldcount; ++i)
			{
				string fieldName = reader.GetName(i);
				Type fieldType = reader.GetFieldType(i);
				string destFieldName = mappingScheme.Map(fieldName);
				FieldInfo destField = ObjectType.GetField(destFieldName,
					BindingFlags.Instance|
					BindingFlags.Public|
					BindingFlags.NonPublic);
				MethodInfo convertorMethod = null;
				ConstructorInfo nullableCtor = null;
				// Columns without a matching field are only recorded for tracing; no IL is emitted
				// for them.
				if (destField == null)
				{
					// it is a normal situation if a database returns more fields that the mapped class has.
					unmappedFields[fieldName] = null;
					continue;
				}
				else
				{
					// When the types differ, a ConvertInfo registered in the scheme for this field
					// takes precedence over the defaults below; when the types match, the value is
					// stored directly.
					ConvertInfo convertInfo = mappingScheme.ConvertInfos[destFieldName] as ConvertInfo;

					if (destField.FieldType != fieldType)
					{
						if (convertInfo != null)
						{
							convertorMethod = convertInfo.StaticConvertMethod;
						}
						else
						{
							// implicit conversion defaults
							if (destField.FieldType == typeof(long) && fieldType == typeof(int))
							{
								// Default widening: an int column feeding a long field goes
								// through Convert.ToInt64(int).
								convertorMethod = typeof(System.Convert).GetMethod("ToInt64", new Type[] {typeof(int)});
							}

							// An int column feeding an int? field is wrapped with new
							// Nullable<int>(value); DBNull rows skip the store, so such a field
							// keeps its default null.
							if (destField.FieldType.IsGenericType && destField.FieldType.GetGenericTypeDefinition() == typeof(System.Nullable<>))
							{
								// Если заданно "специальное" поведение для работы с Nullable типами
								if(destField.FieldType.GetGenericArguments()[0] == fieldType)
								{
									// В этом случае значение оборачивается конструктором Nullable
									nullableCtor = destField.FieldType.GetConstructor(new Type[] { fieldType });
								}
							}

							// Enum fields use a string-to-enum converter. The resulting
							// ConvertInfo is written into the scheme's ConvertInfos, and the
							// binding carries its back-conversion delegate.
							if (destField.FieldType.IsEnum)
							{
								ralraRex.Common.EnumConverters.EnumStringConverter enumConverter =
									ralraRex.Common.EnumConverters.EnumConveterFactory.Instance.GetConverter(destField.FieldType);

								convertorMethod = enumConverter.FromStringMethodInfo;
								convertInfo = new ConvertInfo(destFieldName,convertorMethod,
									enumConverter.EnumObjToStringDelegate);

								mappingScheme.ConvertInfos[destFieldName] = convertInfo;
							}
						}

						// No conversion was found: the mismatch is appended to the error text and
						// the field gets neither a binding nor IL. The loop continues so that
						// every mismatch is reported in one exception.
						if (convertorMethod == null && nullableCtor == null)
						{
							if (errorOutput == null)
							{
								errorOutput = new StringBuilder("Error mapping object ");
								errorOutput.Append(ObjectType.FullName);
							}
							errorOutput.Append("\n");
							errorOutput.Append(destFieldName);
							errorOutput.Append(" имеет тип ");
							errorOutput.Append(destField.FieldType.ToString());
							errorOutput.Append("\nчто не соответствует типу поля ");
							errorOutput.Append(fieldName);
							errorOutput.Append(" в БД ");
							errorOutput.Append( reader.GetFieldType(i) );
							continue;
						}
					}
					// Bindings exist only for fields that actually receive emitted copy code.
					bindedFields[destFieldName] =
						new BindingInfo(fieldName, destFieldName, destField.FieldType, fieldType);
					(bindedFields[destFieldName] as BindingInfo).ConvertInfo = convertInfo;
				}



				// Jump target that skips the store when the column is DBNull, leaving the field at
				// its constructor value.
				Label end_copy = il.DefineLabel();

				// check for DBNull

				il.Emit(OpCodes.Ldarg_0);
				// Computes column index i + readerOffset on the IL stack, so the call is
				// reader.IsDBNull(i + offset).
				il.Emit(OpCodes.Ldc_I4, i);
				il.Emit(OpCodes.Ldarg_1);

				il.Emit(OpCodes.Add);

				il.Emit(OpCodes.Call, readerIsDBNull);
				il.Emit(OpCodes.Brtrue, end_copy);


				// если не DBNull

				il.Emit(OpCodes.Ldloc_0);

				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldc_I4, i);
				il.Emit(OpCodes.Ldarg_1);

				il.Emit(OpCodes.Add);

				// The typed getter is chosen from the column's CLR type, e.g. Int32 gives
				// GetInt32.
				il.Emit(OpCodes.Call, GetReaderMethodForType(fieldType,reader.GetType()));

				// Conversion runs before any Nullable wrapping, leaving the instance and the final
				// value on the stack for Stfld.
				if (convertorMethod != null)
				{
					il.Emit(OpCodes.Call, convertorMethod);
				}
				if (nullableCtor != null)
				{
					il.Emit(OpCodes.Newobj, nullableCtor);
				}
				il.Emit(OpCodes.Stfld, destField);

				il.MarkLabel(end_copy);
			}

			il.Emit(OpCodes.Ldloc_0);
			il.Emit(OpCodes.Ret);

			// Accessors must be defined before CreateType, since the type cannot change once
			// created.
			EmitFieldAccessors(typeBuilder);
			this.coClassType = typeBuilder.CreateType();

			MethodInfo factoryMethod = coClassType.GetMethod("InitObjectInstance",BindingFlags.Public | BindingFlags.Static);

			loader = Delegate.CreateDelegate(typeof(LoaderDelegate), factoryMethod) as LoaderDelegate;

			this.InitSetGetDelegates();

			// The exception leaves the constructor, so DataMapperFactory does not cache this
			// mapper.
			if (errorOutput != null)
			{
				throw new Exception(errorOutput.ToString());
			}

			// Unmapped columns are traced only when loading succeeded and the
			// UnmappedBDFieldsTraceSwitch is at Info level or higher.
			TraceUnmappedDBFields(unmappedFields);
		}

		/// <summary>
		/// Traces unmapped fields
		/// </summary>
		/// <param name="unmappedFields"></param>
		private void TraceUnmappedDBFields(Hashtable unmappedFields)
		{
			TraceSwitch traceSwitch = new TraceSwitch("UnmappedBDFieldsTraceSwitch", "UnmappedBDFieldsTraceSwitch");

			if (!traceSwitch.TraceInfo || unmappedFields.Count == 0 ) return;

			Logger.Info("При связывании объекта " + objectType + " с источником данных ");
			Logger.Info(" не были привязаны следующие поля из БД:");

			this.TraceFields(unmappedFields);
		}

		private void TraceUnmappedObjectFields(Hashtable unmappedFields)
		{
			TraceSwitch traceSwitch =
				new TraceSwitch("UnmappedObjectFieldsTraceSwitch", "UnmappedFieldsTraceSwitch");

			if (!traceSwitch.TraceInfo || unmappedFields.Count == 0 ) return;

			Logger.Info("При связывании объекта " + objectType + " с источником данных ");
			Logger.Info(" не были привязаны следующие поля объекта:");

			this.TraceFields(unmappedFields);
		}

		private void TraceFields(Hashtable unmappedFields)
		{

			Logger.Info("Начало списка полей");

			foreach(string fieldName in unmappedFields.Keys)
			{
				Logger.Info(fieldName);
			}

			Logger.Info("Конец списка полей");
		}


		/// <summary>
		/// Walks fieldAccessDepth levels up the base-type chain. It reports declared fields that
		/// have no binding, and emits static Get&lt;name&gt;/Set&lt;name&gt; methods for public and
		/// protected fields only.
		/// </summary>
		private void EmitFieldAccessors(TypeBuilder typeBuilder)
		{
			Hashtable unmappedFields = new Hashtable();
			Type currentType = ObjectType;

			// A local copy is counted down so the FieldAccessDepth property keeps its value.
			int fieldAccessDepth = this.fieldAccessDepth;
			while(fieldAccessDepth > 0)
			{
				--fieldAccessDepth;

				FieldInfo[] fields = currentType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public  );
				foreach(FieldInfo field in fields)
				{
					// Every declared field without a binding is reported, including private ones
					// that get no accessor.
					if (!bindedFields.ContainsKey(field.Name)) unmappedFields[field.Name] = null;

					if ( !(field.IsPublic || field.IsFamily) ) continue;

					string fieldName = field.Name;

					// add getter
					MethodBuilder mb = typeBuilder.DefineMethod("Get" + fieldName, MethodAttributes.Static | MethodAttributes.Public, CallingConventions.Standard, typeof(Object), new Type[] { typeof(Object) });
					ILGenerator il = mb.GetILGenerator();

					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Ldfld, field);
					// Value types are boxed so that each getter returns object.
					if (field.FieldType.IsValueType)
					{
						il.Emit(OpCodes.Box, field.FieldType);
					}
					il.Emit(OpCodes.Ret);

					// add setter
					mb = typeBuilder.DefineMethod("Set" + fieldName, MethodAttributes.Static | MethodAttributes.Public, CallingConventions.Standard, typeof(void), new Type[] { typeof(Object), typeof(Object) });
					il = mb.GetILGenerator();

					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Ldarg_1);

					// Boxed values are unboxed and loaded before Stfld; reference values are
					// stored without a cast.
					if (field.FieldType.IsValueType)
					{
						il.Emit(OpCodes.Unbox, field.FieldType);
						il.Emit(OpCodes.Ldobj, field.FieldType);
					}

					il.Emit(OpCodes.Stfld, field);

					il.Emit(OpCodes.Ret);
				}

				// repeat procedure for all parents
				currentType = currentType.BaseType;
			}
			TraceUnmappedObjectFields(unmappedFields);
		}


		/// <summary>
		/// Turns each emitted static Get/Set method into a delegate, keyed by the name with the
		/// three-letter prefix removed: "GetName" becomes key "Name". InitObjectInstance matches
		/// neither prefix.
		/// </summary>
		private void InitSetGetDelegates()
		{
			if (coClassType == null) return;

			MethodInfo[] methods = coClassType.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
			foreach(MethodInfo method in methods)
			{
				if (method.Name.StartsWith("Get"))
				{
					getterMethods[method.Name.Substring(3, method.Name.Length - 3)] = Delegate.CreateDelegate(typeof(FieldGetter), method) as FieldGetter;
				}
				if (method.Name.StartsWith("Set"))
				{
					setterMethods[method.Name.Substring(3, method.Name.Length - 3)] = Delegate.CreateDelegate(typeof(FieldSetter), method) as FieldSetter;
				}
			}
		}

		/// <summary>
		/// Maps the column type to a reader method named "Get" plus the type name. Byte[] uses
		/// GetValue and Single uses GetFloat, because those names do not follow that pattern.
		/// </summary>
		private MethodInfo GetReaderMethodForType(Type fieldType, Type ReaderType)
		{
			string typeName = fieldType.Name;
			switch (typeName)
			{
				case "Byte[]"	:   return ReaderType.GetMethod("GetValue");
				case "Single"	:   return ReaderType.GetMethod("GetFloat");
				default		:   return ReaderType.GetMethod("Get" + typeName);
			}
		}
		#region IDataMapper Members
		
		/// <summary>
		/// Returns null both when no accessor exists for the name and when the field itself is
		/// null.
		/// </summary>
		public object GetObjectFieldByName(object obj, string fieldName)
		{
			FieldGetter getter = getterMethods[fieldName];
			if (getter == null) return null;

			return getter(obj);
		}
		

		/// <summary>
		/// Names without an emitted setter are ignored silently.
		/// </summary>
		public void SetObjectFieldByName(object obj, string fieldName, object value)
		{
			FieldSetter setter = setterMethods[fieldName];
			if (setter == null) return;

			setter(obj, value);
		}

		public object GetObjectFieldValue(object obj, BindingInfo bindingInfo)
		{
			return GetObjectFieldValue(obj, bindingInfo, false);
		}

		/// <summary>
		/// With convert set, the binding's back-conversion is applied to the raw value, e.g. an
		/// enum field turned back into its stored string.
		/// </summary>
		public object GetObjectFieldValue(object obj, BindingInfo bindingInfo, bool convert)
		{
			FieldGetter getter = getterMethods[bindingInfo.ObjectFieldName];
			if (getter == null) return null;

			object returnValue = getter(obj);
			if (convert && bindingInfo.ConvertInfo != null)
			{
				FieldGetter convertMethod = bindingInfo.ConvertInfo.StaticBackConvertMethod;
				if (convertMethod != null)
				{
					returnValue = convertMethod(returnValue);
				}
			}

			return returnValue;
		}

		public void SetObjectFieldValue(object obj, BindingInfo bindingInfo, object value)
		{
			FieldSetter setter = setterMethods[bindingInfo.ObjectFieldName];

			if (setter == null) return;

			setter(obj, value);
		}

		#endregion
	}
}
