/*
 * Converts between enum members and display text, where a member's Description attribute, when
 * present, replaces its name. GetNames, Parse and EnumToString read the members by reflection on
 * every call. The two generic methods instead go through the cached converters of
 * EnumConveterFactory, which map members to and from their database store strings.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;
using System.Reflection.Emit;

using ralraRex.Interfaces;
using ralraRex.Common.EnumConverters;


namespace ralraRex.Common.EnumConverters
{
	public class EnumDescription
	{
		public static string[] GetNames(Type enumType)
		{
			// Returns one entry per member, in the order GetFields returns them.
			FieldInfo[] fieldInfos = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
			string[] names = new string[fieldInfos.Length];
			for (int i = 0; i < fieldInfos.Length; i++)
			{
				FieldInfo fieldInfo = fieldInfos[i];
				string name = fieldInfo.Name;
				System.ComponentModel.DescriptionAttribute descAttr = (System.ComponentModel.DescriptionAttribute)System.Attribute.GetCustomAttribute(fieldInfo, typeof(System.ComponentModel.DescriptionAttribute), false);
				
				if (descAttr != null)
				{
					name = descAttr.Description;
				}
				
				names[i] = name;
			}
			
			return names;
		}
		
		public static object Parse(Type enumType, string value)
		{
			FieldInfo[] fieldInfos = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
			
			for (int i = 0; i < fieldInfos.Length; i++)
			{
				FieldInfo fieldInfo = fieldInfos[i];
				string name = fieldInfo.Name;
				System.ComponentModel.DescriptionAttribute descAttr = (System.ComponentModel.DescriptionAttribute)System.Attribute.GetCustomAttribute(fieldInfo, typeof(System.ComponentModel.DescriptionAttribute), false);
				
				if (descAttr != null)
				{
					name = descAttr.Description;
				}
				
				// The comparison is exact and case-sensitive. A member that has a description is
				// matched by that text here, and by its own name only through the fallback below.
				if (name == value)
				{
					return Enum.Parse(enumType, fieldInfo.Name);
				}
			}
			
			// The fallback accepts member names and numeric text, and throws when value matches
			// neither.
			return Enum.Parse(enumType, value);
		}

		public static string EnumToString(Type enumType, Object value)
		{
			// value must be a single named member, because its ToString text is used as the field
			// name.
			FieldInfo fieldInfo = enumType.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
			string name = fieldInfo.Name;
			
			System.ComponentModel.DescriptionAttribute descAttr = (System.ComponentModel.DescriptionAttribute)System.Attribute.GetCustomAttribute(fieldInfo, typeof(System.ComponentModel.DescriptionAttribute), false);
			if (descAttr != null)
			{
				name = descAttr.Description;
			}
			
			return name;
		}
		
		public static object GetEnumFromDbStoreValue<TEnumBaseType>(Type enumType, string value)
		{
			// TEnumBaseType must be the enum's underlying type, or this cast fails. The result is
			// the underlying value returned by the generated __FromString.
			EnumStringConverter<TEnumBaseType> converter = (EnumStringConverter<TEnumBaseType>)EnumConveterFactory.Instance.GetConverter(enumType);
			
			return converter.FromStringDelegate(value);
		}
		
		public static string GetEnumDbStoreValue<TEnumBaseType>(Type enumType, TEnumBaseType value )
		{
			EnumStringConverter<TEnumBaseType> converter = (EnumStringConverter<TEnumBaseType>)EnumConveterFactory.Instance.GetConverter(enumType);
			
			return converter.ToStringDelegate( value );
		}
	}
}
