/*
 * One value of a stored enumeration: its key, mnemocode, description and text value, loaded from a
 * DataRow by column name. ID_ENUMERATION links the value to its enumeration. ToString returns
 * DESCRIPTION, so formatting the object as text shows the description instead of the type name.
 */
using System.Data;
using ralraRex.Common;

namespace ralraRex.BusinessObjects
{
	/// <summary>
	/// Значение перечисления.
	/// </summary>
	public class EnumerationValue
	{
		/// <summary>
		/// Конструктор. 
		/// </summary>
		public EnumerationValue()
		{
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="row">DataRow</param>
		public EnumerationValue(DataRow row)
		{
			ID_ENUMERATION_VALUE= DalcUtils.GetLong(row,"ID_ENUMERATION_VALUE");
			MNEMOCODE = DalcUtils.GetString(row,"MNEMOCODE");
			DESCRIPTION = DalcUtils.GetString(row,"DESCRIPTION");
			// The value is kept as text whatever the enumeration holds, so numeric use requires
			// parsing by the caller.
			VALUE = DalcUtils.GetString(row,"VALUE");
			ID_ENUMERATION = DalcUtils.GetLong(row,"ID_ENUMERATION");
		}

		private long id_enumeration_value;
		private string mnemocode;
		private string description;
		private string m_value;
		private long id_enumeration;

		/// <summary>
		/// Первичный ключ.
		/// </summary>
		public long ID_ENUMERATION_VALUE
		{
			get{ return id_enumeration_value; }
			set{ id_enumeration_value = value; }
		}

		/// <summary>
		/// Мнемокод.
		/// </summary>
		public string MNEMOCODE 
		{
			get{ return mnemocode; }
			set{ mnemocode = value; }
		}

		/// <summary>
		/// Описание.
		/// </summary>
		public string DESCRIPTION 
		{
			get{ return description; }
			set{ description = value; }
		}

		/// <summary>
		/// Значение.
		/// </summary>
		public string VALUE 
		{
			get{ return m_value; }
			set{ m_value = value; }
		}

		/// <summary>
		/// Первичный ключ перечисления.
		/// </summary>
		public long ID_ENUMERATION 
		{
			get{ return id_enumeration; }
			set{ id_enumeration = value; }
		}

		public override string ToString()
		{
			// Returns null when DESCRIPTION was never set.
			return DESCRIPTION;
		}
	}
}
