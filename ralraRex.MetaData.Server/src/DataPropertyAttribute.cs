using System;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Marks a property that is filled from a column of a data row or reader. The column is named
	/// Name (the property's name when Name is empty).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class DataPropertyAttribute : Attribute
	{
		private readonly string name;

		public DataPropertyAttribute() : this(null)
		{
		}

		public DataPropertyAttribute(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}
}
