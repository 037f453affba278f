using System;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// (In this assembly so that the data classes of MetaData.Core, such as DataRowItem, can carry
	/// it.) Marks a property that ObjectXmlSerializer writes and reads as a child element. The element
	/// is named Name (the property's name when Name is empty); a list property gives one element
	/// of that name per item, directly under the object's element.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class XmlPropertyAttribute : Attribute
	{
		private string name;
		private readonly bool emptyValueIsNull;

		public XmlPropertyAttribute() : this(null, true)
		{
		}

		public XmlPropertyAttribute(string name) : this(name, true)
		{
		}

		/// <summary>
		/// emptyValueIsNull: an empty string property is written as no element and an empty
		/// element is read back as null; with false it stays an empty string both ways.
		/// </summary>
		public XmlPropertyAttribute(string name, bool emptyValueIsNull)
		{
			this.name = name;
			this.emptyValueIsNull = emptyValueIsNull;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public bool EmptyValueIsNull
		{
			get { return emptyValueIsNull; }
		}
	}
}
