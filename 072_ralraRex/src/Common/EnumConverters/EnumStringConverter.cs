/*
 * Generates at run time a static class per enum with two methods: __ToString maps an underlying
 * integral value to its store string, and __FromString maps a string back. A member's store string
 * is its EnumDbStoreValue value when present, otherwise its name. The base constructor emits both
 * methods as IL, bakes the type and takes the MethodInfos from the baked type; the generic
 * subclass then binds them to typed delegates. Both methods test members in GetFields order, so
 * when members share a value or a store string, the first one wins.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;
using System.Reflection.Emit;

using ralraRex.Interfaces;
using ralraRex.Common.EnumConverters;


namespace ralraRex.Common.EnumConverters
{
	/// <summary>
	/// Класс для преобразования объектов типа enum в объекты типа string
	/// </summary>    
	
	
	public abstract class EnumStringConverter
	{
		#region Поля
		protected MethodInfo toStringMethodInfo;
		protected MethodInfo fromStringMethodInfo;
		
		/// <summary>
		/// The enum being converted. It is set first in the constructor because both generators
		/// read it.
		/// </summary>
		Type enumType;
		
		#endregion
		
		#region Неабстрактные методы		
		private string GetConverterTypeName()
		{
			// For example, "Ns.Outer+Color" becomes "Ns_Outer_ColorConverter".
			return enumType.FullName.Replace('.', '_').Replace('+', '_') + "Converter";
		}
		
		protected EnumStringConverter(ModuleBuilder moduleBuilder, Type enumType)
		{
			this.enumType = enumType;
			
			TypeBuilder typeBuilder = moduleBuilder.DefineType(GetConverterTypeName());
			
			fromStringMethodInfo = GenerateFromString(typeBuilder);
			toStringMethodInfo = GenerateToString(typeBuilder);
			
			// The methods are fetched again from the baked type because a MethodBuilder cannot be
			// invoked or bound to a delegate.
			Type enumConvertType = typeBuilder.CreateType();
			
			toStringMethodInfo = enumConvertType.GetMethod("__ToString");
			fromStringMethodInfo = enumConvertType.GetMethod("__FromString");
		}
		
		MethodInfo GenerateFromString(TypeBuilder typeBuilder)
		{
			// Typed by the underlying type, as the delegates over it are (Mono binds a delegate only to
			// a method of exactly its types; the IL is the same).
			MethodBuilder methodBuilder = typeBuilder.DefineMethod("__FromString", MethodAttributes.Static | MethodAttributes.Public, CallingConventions.Standard,
			                                                       Enum.GetUnderlyingType(enumType),
			                                                       // Value
			                                                       new Type[] {typeof(String)});
			
			ILGenerator milGenerator = methodBuilder.GetILGenerator();
			FieldInfo[] fieldInfos = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
			
			MethodInfo equalsMethod = typeof(String).GetMethod(
			                                                   "Equals",
			                                                   BindingFlags.Static | BindingFlags.Public,
			                                                   null,
			                                                   new Type[]{ typeof(String), typeof(String) },
			                                                   null);
			
			// For each member the emitted code compares the argument with the store string,
			// returns the member's value on a match, and otherwise jumps to the next test.
			for (int i = 0; i < fieldInfos.Length; i++)
			{
				FieldInfo fieldInfo = fieldInfos[i];
				string name = fieldInfo.Name;
				if (Enum.IsDefined(enumType, name))
				{
					object fieldValue = Enum.Parse(enumType, fieldInfo.Name);
					EnumDbStoreValueAttribute fieldStoreValue = (EnumDbStoreValueAttribute)System.Attribute.GetCustomAttribute(fieldInfo, typeof(EnumDbStoreValueAttribute), false);
					if (fieldStoreValue != null)
					{
						name = fieldStoreValue.Value;
					}
					
					Type enumBaseType = Enum.GetUnderlyingType(enumType);
					Label nextCheckLabel = milGenerator.DefineLabel();
					
					milGenerator.Emit(OpCodes.Ldarg_0);
					if (name != null)
					{
						milGenerator.Emit(OpCodes.Ldstr, name);
						// String.Equals(string, string) compares ordinally and case-sensitively,
						// and accepts null arguments.
						milGenerator.Emit(OpCodes.Call, equalsMethod);
						milGenerator.Emit(OpCodes.Brfalse, nextCheckLabel);
					}
					else
					{
						// A null store string matches only a null argument, because brtrue skips
						// this member for any non-null input.
						milGenerator.Emit(OpCodes.Brtrue, nextCheckLabel);
					}
					LoadEnumFieldValue(milGenerator, fieldValue, enumBaseType);
					
					milGenerator.Emit(OpCodes.Ret);
					milGenerator.MarkLabel(nextCheckLabel);
				}
			}
			
			// When nothing matches, zero is returned. For example, with Color { Red = 1 with store
			// value "R", Green = 2 }, "R" gives 1, "Green" gives 2, and both "Red" and "x" give 0.
			LoadEnumFieldValue(milGenerator, Enum.ToObject(enumType, 0), Enum.GetUnderlyingType(enumType));
			milGenerator.Emit(OpCodes.Ret);
			
			return methodBuilder;
		}
		
		MethodInfo GenerateToString(TypeBuilder typeBuilder)
		{
			
			Type enumBaseType = Enum.GetUnderlyingType(enumType);
			MethodBuilder methodBuilder = typeBuilder.DefineMethod("__ToString", MethodAttributes.Static | MethodAttributes.Public, CallingConventions.Standard,
			                                                       typeof(String),
			                                                       // Value
			                                                       new Type[] {enumBaseType});
			
			ILGenerator milGenerator = methodBuilder.GetILGenerator();
			
			FieldInfo[] fieldInfos = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
			
			for (int i = 0; i < fieldInfos.Length; i++)
			{
				FieldInfo fieldInfo = fieldInfos[i];
				string name = fieldInfo.Name;
				if (Enum.IsDefined(enumType, name))
				{
					object fieldValue = Enum.Parse(enumType, fieldInfo.Name);
					EnumDbStoreValueAttribute fieldStoreValue = (EnumDbStoreValueAttribute)System.Attribute.GetCustomAttribute(fieldInfo, typeof(EnumDbStoreValueAttribute), false);
					if (fieldStoreValue != null)
					{
						name = fieldStoreValue.Value;
					}
					Label nextCheckLabel = milGenerator.DefineLabel();
					
					milGenerator.Emit(OpCodes.Ldarg_0);
					LoadEnumFieldValue(milGenerator, fieldValue, enumBaseType);
					// bne.un jumps when the argument differs from the member's constant; values of
					// types narrower than 32 bits are compared as 32-bit values on the stack.
					milGenerator.Emit(OpCodes.Bne_Un, nextCheckLabel);
					
					if (name != null)
					{
						milGenerator.Emit(OpCodes.Ldstr, name);
					}
					else
					{
						// A null store string makes this member convert to null.
						milGenerator.Emit(OpCodes.Ldnull);
					}
					milGenerator.Emit(OpCodes.Ret);
					milGenerator.MarkLabel(nextCheckLabel);
				}
			}
			
			// A value that matches no member, such as 5 in the Color example, gives an empty
			// string.
			milGenerator.Emit(OpCodes.Ldstr, "");
			milGenerator.Emit(OpCodes.Ret);
			
			return methodBuilder;
		}
		
		/// <summary>
		/// Emits the member's value as a constant of the width the argument has on the stack:
		/// Ldc_I4 for types up to 32 bits and Ldc_I8 for 64-bit ones. The boxed enum is first
		/// unboxed to its underlying type.
		/// </summary>
		void LoadEnumFieldValue(ILGenerator milGenerator, object enumFieldValue, Type enumUnderlyingType)
		{
			switch (enumUnderlyingType.Name)
			{
					case "Byte":
					{
						milGenerator.Emit(OpCodes.Ldc_I4, (int)(byte)enumFieldValue);
						break;
					}
					case "SByte":
					{
						milGenerator.Emit(OpCodes.Ldc_I4, (int)(sbyte)enumFieldValue);
						break;
					}
					case "Int16":
					{
						milGenerator.Emit(OpCodes.Ldc_I4, (int)(short)enumFieldValue);
						break;
					}
					case "UInt16":
					{
						milGenerator.Emit(OpCodes.Ldc_I4, (int)(ushort)enumFieldValue);
						break;
					}
					case "Int32":
					{
						milGenerator.Emit(OpCodes.Ldc_I4, (int)enumFieldValue);
						break;
					}
					case "UInt32":
					{
						// unchecked keeps the bit pattern: uint 4294967295 becomes int -1, which
						// still equals the argument bit for bit.
						milGenerator.Emit(OpCodes.Ldc_I4, unchecked((int)(uint)enumFieldValue));
						break;
					}
					case "Int64":
					{
						milGenerator.Emit(OpCodes.Ldc_I8, (long)enumFieldValue);
						break;
					}
					case "UInt64":
					{
						// The same bit-preserving conversion applies to ulong values above
						// long.MaxValue.
						milGenerator.Emit(OpCodes.Ldc_I8, (long)(ulong)enumFieldValue);
						break;
					}
			}
		}
		#endregion
		
		#region Абстрактные методы
		public abstract FieldGetter EnumObjToStringDelegate {get;}
		#endregion

		#region Свойства
		public MethodInfo FromStringMethodInfo
		{
			get
			{
				return fromStringMethodInfo;
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Класс для преобразования объектов типа enum в объекты типа string
	/// </summary>
	public class EnumStringConverter<EnumBaseType> : EnumStringConverter
	{
		#region Поля
		
		EnumToStringDelegate<EnumBaseType> toStringDelegate;
		EnumFromStringDelegate<EnumBaseType> fromStringDelegate;
		#endregion
		
		#region Конструкторы
		internal EnumStringConverter(ModuleBuilder moduleBuilder, Type enumType)
		: base(moduleBuilder, enumType)
		{
			// Binding succeeds only when EnumBaseType matches the underlying type the methods were
			// emitted with.
			toStringDelegate = (EnumToStringDelegate<EnumBaseType>)Delegate.CreateDelegate(typeof(EnumToStringDelegate<EnumBaseType>), toStringMethodInfo);
			fromStringDelegate = (EnumFromStringDelegate<EnumBaseType>)Delegate.CreateDelegate(typeof(EnumFromStringDelegate<EnumBaseType>), fromStringMethodInfo);
		}
		
		#endregion
		
		#region Методы
		object ConvertEnumObjToString(object value)
		{
			// The cast accepts either a boxed enum of this type or a boxed underlying value.
			return toStringDelegate((EnumBaseType)value);
		}
		#endregion
		
		#region Свойства
		
		public override FieldGetter EnumObjToStringDelegate
		{
			get
			{
				// A new delegate wrapping this converter is created on every read.
				return new FieldGetter(ConvertEnumObjToString);
			}
		}
				
		public EnumToStringDelegate<EnumBaseType> ToStringDelegate
		{
			get
			{
				return toStringDelegate;
			}
		}
		
		public EnumFromStringDelegate<EnumBaseType> FromStringDelegate
		{
			get
			{
				return fromStringDelegate;
			}
		}
		#endregion
	}
}
