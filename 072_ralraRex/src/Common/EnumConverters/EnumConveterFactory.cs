/*
 * Hands out one cached enum-to-string converter per enum type through a single shared instance.
 * GetConverter keys the cache by the enum's full name. On a miss, it builds a converter whose
 * generic argument matches the enum's underlying integral type and emits its code into the module
 * supplied by the DynamicAssemblyContainer base, under the assembly name given below.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;
using ralraRex.Interfaces;
namespace ralraRex.Common.EnumConverters
{
	public class EnumConveterFactory : DynamicAssemblyContainer
	{
		#region Поля
		static EnumConveterFactory instance = new EnumConveterFactory();
		ClassValuedDictionary<string, EnumStringConverter> converters = new ClassValuedDictionary<string, EnumStringConverter>();
		
		#endregion
		
		#region Конструкторы
		private EnumConveterFactory()
		{
		}
		
		#endregion
		
		#region Методы
		public EnumStringConverter GetConverter(Type enumType)
		{
			EnumStringConverter res = converters[enumType.FullName];
			
			// A null lookup result means no converter exists yet. Caching also prevents a second
			// type with the same generated name from being defined in the module.
			if (res == null)
			{
				Type enumModelType = Enum.GetUnderlyingType(enumType);
				// The generic argument must equal the underlying type, because callers cast the
				// result back to EnumStringConverter<T> with that type; for example, an enum
				// declared ": byte" gets EnumStringConverter<Byte>.
				switch (enumModelType.Name)
				{
						case "Byte":
						{
							res = new EnumStringConverter<Byte>(ModuleBuilder, enumType);
							break;
						}
						case "SByte":
						{
							res = new EnumStringConverter<SByte>(ModuleBuilder, enumType);
							break;
						}
						case "Int16":
						{
							res = new EnumStringConverter<Int16>(ModuleBuilder, enumType);
							break;
						}
						case "UInt16":
						{
							res = new EnumStringConverter<UInt16>(ModuleBuilder, enumType);
							break;
						}
						case "Int32":
						{
							res = new EnumStringConverter<Int32>(ModuleBuilder, enumType);
							break;
						}
						case "UInt32":
						{
							res = new EnumStringConverter<UInt32>(ModuleBuilder, enumType);
							break;
						}
						case "Int64":
						{
							res = new EnumStringConverter<Int64>(ModuleBuilder, enumType);
							break;
						}
						case "UInt64":
						{
							res = new EnumStringConverter<UInt64>(ModuleBuilder, enumType);
							break;
						}
				}
				converters[enumType.FullName] = res;
			}
			return res;
		}
		
		#endregion
		
		#region Свойства
		public static EnumConveterFactory Instance
		{
			get
			{
				return instance;
			}
		}
		
		#endregion
		
		protected override AssemblyName AssemblyName
		{
			get
			{
				return new AssemblyName("LoaderDynamicAssembly");
			}
		}
	}
}
