/*
 * A name/value pair written as XML elements, with a boolean view of the value.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models
{
	public class NameValuePair
	{
		[XmlElement("Наименование")]
		public string Name { get; set; }

		[XmlElement("Значение")]
		public string Value { get; set; }

		[XmlIgnore]
		public bool BoolValue
		{
			get
			{
				bool result;
				// A null or unparsable Value gives false, so "True" reads as true but "1" reads as
				// false.
				bool.TryParse(Value, out result);
				return result;
			}
			set { Value = value.ToString().ToLowerInvariant(); }
		}
	}
}
