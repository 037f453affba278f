/*
 * Builds a sorted catalogue of goods attributes from the public static fields of EsAttributes, and
 * converts between a combined flag value and a comma-separated display string. Each field becomes
 * one EsAttribute whose Id is the field value, with name and order taken from Description and
 * DisplayIndex attributes when present. The catalogue is built on the first read of Attributes and
 * cached in a static field. Both conversion methods and the view panel walk it in that sorted
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
	/// <summary>
	/// 商品属性
	/// </summary>
	public class EsAttribute : IComparable
	{
		/// <summary>
		/// 全部商品属性
		/// </summary>
		private static EsAttribute[] _attributes;

		/// <summary>
		/// 商品属性ID
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// 商品属性编码
		/// </summary>
		public string Code { get; private set; }

		/// <summary>
		/// 商品属性显示序号
		/// </summary>
		public int DisplayIndex { get; private set; }

		/// <summary>
		/// 商品属性名称
		/// </summary>
		public string DisplayName { get; private set; }

		/// <summary>
		/// 构造属性
		/// </summary>
		/// <param name="fi">属性构造对象</param>
		private EsAttribute(System.Reflection.FieldInfo fi)
		{
			// Id is the static field's value and serves as the bit mask in the flag tests below.
			Id = (int)fi.GetValue(null);
			// The defaults are to order by Id and show the field name, until attributes on the
			// field override them.
			DisplayIndex = Id;
			Code = fi.Name;
			DisplayName = Code;

			// If a field carries more than one attribute of the same kind, the last one read wins.
			foreach (Attribute attribute in fi.GetCustomAttributes(true))
			{
				var display = attribute as System.ComponentModel.DescriptionAttribute;
				if ((display != null))
				{
					DisplayName = display.Description;
				}

				var index = attribute as DisplayIndexAttribute;
				if (index != null)
				{
					DisplayIndex = index.DisplayIndex;
				}
			}
		}

		/// <summary>
		///  获取全部商品属性
		/// </summary>
		public static EsAttribute[] Attributes
		{
			get
			{
				if (_attributes == null)
				{
					var result = typeof(EsAttributes).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
						.Select(fi => new EsAttribute(fi)).ToList();

					// Sort uses CompareTo, so the array is ordered by DisplayIndex: indexes 3, 1,
					// 2 come out as 1, 2, 3.
					result.Sort();

					_attributes = result.ToArray();
				}
				return _attributes;
			}
		}

		/// <summary>
		///  获取属性值显示用的字符串
		/// </summary>
		/// <param name="value">属性值</param>
		/// <returns>属性值显示用的字符串</returns>
		public static string GetEsAttributesAsString(int value)
		{
			return GetEsAttributesAsString((EsAttributes)value);
		}

		/// <summary>
		///  获取属性值显示用的字符串
		/// </summary>
		/// <param name="esAttributes">属性值</param>
		/// <returns>属性值显示用的字符串</returns>
		public static string GetEsAttributesAsString(EsAttributes esAttributes)
		{
			StringBuilder sb = new StringBuilder();
			int value = (int)esAttributes;
			foreach (EsAttribute attribute in Attributes)
			{
				// A flag counts as present when all its bits are set in value. For example, value
				// 5 with Ids 1, 2 and 4 yields the names for 1 and 4 joined with ", ". An Id of 0
				// passes this test for any value.
				if (attribute.Id == (value & attribute.Id))
				{
					if (sb.Length > 0)
					{
						sb.Append(", ");
					}
					sb.Append(attribute.DisplayName);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		///  根据属性值显示用的字符串获取属性值
		/// </summary>
		/// <param name="esAttributesString">属性值显示用的字符串</param>
		/// <returns>属性值</returns>
		public static EsAttributes GetStringAsEsAttributes(string esAttributesString)
		{
			// These are lookups keyed by code and by display name; when two attributes share a
			// key, the first in sorted order is kept.
			var codeDict = new Dictionary<string, EsAttribute>();
			var displayNameDict = new Dictionary<string, EsAttribute>();
			foreach (EsAttribute attribute in Attributes)
			{
				if (!codeDict.ContainsKey(attribute.Code))
				{
					codeDict.Add(attribute.Code, attribute);
				}

				if (!displayNameDict.ContainsKey(attribute.DisplayName))
				{
					displayNameDict.Add(attribute.DisplayName, attribute);
				}
			}

			int value = 0;
			// Null input is treated as empty. Each comma-separated token is trimmed and matched
			// first against display names, then against codes. Tokens that match neither are
			// ignored, and each matched token adds its Id to the result.
			foreach (string s in (esAttributesString ?? "").Split(','))
			{
				string trimed = s.Trim();
				if (displayNameDict.ContainsKey(trimed))
				{
					var esAttribute = displayNameDict[trimed];
					value += esAttribute.Id;
				}
				else if (codeDict.ContainsKey(trimed))
				{
					var esAttribute = codeDict[trimed];
					value += esAttribute.Id;
				}
			}

			return (EsAttributes)value;
		}

		/// <summary>
		/// Objects that are not EsAttribute become null here and so compare as -1.
		/// </summary>
		public int CompareTo(object o)
		{
			return this.CompareTo(o as EsAttribute);
		}

		public int CompareTo(EsAttribute other)
		{
			// A null other sorts after this instance.
			if (other == null)
			{
				return -1;
			}

			return DisplayIndex.CompareTo(other.DisplayIndex);
		}
	}
}
