/*
 * Builds and caches DataReaderMapper objects. There is one mapper for each combination of target
 * type, reader type, reader schema and mapping scheme, and all of them emit their types into one
 * dynamic module owned by the singleton. Instance creates the singleton on first access.
 * GetDataMapper hashes those parts into a key and looks the key up under a lock. On a miss it
 * builds and stores a new mapper, and it returns null for sources that are not an IDataReader.
 */
using System;
using System.Data;
using System.Reflection.Emit;
using System.Reflection;
using System.IO;
using System.Text;

using ralraRex.Interfaces;

namespace ralraRex.Common.Data
{
	public class DataMapperFactory: DynamicAssemblyContainer
	{
		ClassValuedDictionary<int, DataReaderMapper> mappers = new ClassValuedDictionary<int, DataReaderMapper>();

		private DataMapperFactory()
		{
		}

		protected override AssemblyName AssemblyName
		{
			get { return new AssemblyName("LoaderDynamicAssembly"); }
		}

		private static DataMapperFactory instance;

		public static DataMapperFactory Instance
		{
			get { if (instance == null ) DataMapperFactory.Initialize(); return instance; }
		}

		private static void Initialize()
		{
			instance = new DataMapperFactory();
		}

		/// <summary>
		/// Called from DataReaderMapper.InitLoader to define each emitted mapper type in this
		/// shared module.
		/// </summary>
		internal ModuleBuilder GetModuleBuilder()
		{
			return this.ModuleBuilder;
		}

		public IDataMapper GetDataMapper(Type objectType, object source, DALCBase.MappingScheme mappingScheme, int fieldAccessDepth)
		{
			IDataReader reader = (source as IDataReader);
			DataReaderMapper mapper = null;

			if ( reader != null )
			{
				// compose some unique hash using object type name and reader schema for hashing
				StringBuilder input = new StringBuilder(objectType.FullName);

				input.Append(reader.GetType().FullName);
				// The StringWriter wraps the same StringBuilder, so the schema table's XML schema
				// is appended straight onto the key text.
				using(TextWriter schemaWriter = new StringWriter(input))
				{
					((IDataReader)reader).GetSchemaTable().WriteXmlSchema(schemaWriter);
					input.Append(mappingScheme.GetScheme());
				}

				// The cache key is only this hash, so equal key strings always reuse one mapper.
				int hashCode = input.ToString().GetHashCode();

				lock(this)
				{
					mapper = mappers[hashCode];
					if (mapper == null)
					{
						// The mapper is constructed while the lock is held, so its type emission
						// is serialized with other lookups; if construction throws, nothing is
						// stored.
						mapper = new DataReaderMapper(objectType, reader, mappingScheme, hashCode, fieldAccessDepth);
						mappers[hashCode] = mapper;
					}
				}
			}

			return mapper;
		}


	}
}
