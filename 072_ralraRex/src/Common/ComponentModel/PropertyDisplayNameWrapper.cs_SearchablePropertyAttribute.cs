using System;

namespace ralraRex.Common.ComponentModel
{
	/// <summary>
	/// 定义一个可以用于搜索的属性的显示名称
	/// </summary>
	public class SearchablePropertyAttribute : Attribute
	{		
		/// <summary>
		/// 用于显示的名称
		/// </summary>
		private string displayName = string.Empty;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public SearchablePropertyAttribute()
		{			
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="newDisplayName">显示名称</param>
		public SearchablePropertyAttribute(string newDisplayName)
		{
			// Stores the name as given. The parameterless constructor leaves DisplayName as an
			// empty string.
			displayName = newDisplayName;
		}

		/// <summary>
		/// 可读可写，显示的名称
		/// </summary>
		public string DisplayName
		{ 
			get{return displayName;}
			set{displayName = value;}
		}

	}
}
