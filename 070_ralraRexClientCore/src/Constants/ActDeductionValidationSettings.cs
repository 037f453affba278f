/*
 * Holds three flags read from an XML string whose root element is named XML. FromXml parses the
 * string, and for null, empty or whitespace input returns all flags set to true.
 */
namespace ralraRex.Client.Core.Constants
{
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Stored text must use this root name, because XmlSerializer throws on a document with any
    /// other root element.
    /// </summary>
    [XmlRoot("XML")]
    public class ActDeductionValidationSettings
    {
        /// <summary>
        /// Each property name is both the XML element name and a grid column FieldName, so renaming
        /// one breaks both.
        /// </summary>
        public bool DestrMethod { get; set; }
        public bool DestrActNum { get; set; }
        public bool DestrDate { get; set; }

        public static ActDeductionValidationSettings FromXml(string xml)
        {
            ActDeductionValidationSettings result = null;
            if (!string.IsNullOrWhiteSpace(xml))
            {
                using (var reader = new StringReader(xml))
                {
                    var xmlSerializer = new XmlSerializer(typeof(ActDeductionValidationSettings));
                    result = (ActDeductionValidationSettings)xmlSerializer.Deserialize(reader);
                }
            }

            // Blank input reaches here with null, so every check is turned on by default.
            if (result == null)
            {
                result = new ActDeductionValidationSettings { DestrDate = true, DestrMethod = true, DestrActNum = true };
            }
            return result;
        }
    }
}
