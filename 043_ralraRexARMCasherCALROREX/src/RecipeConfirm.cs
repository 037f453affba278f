/*
 * XML shape of a recipe confirmation reply: result text and document number.
 */
using System.Xml.Serialization;

namespace ralraRex.ARMCasher_CALROREX
{
    [XmlRoot("CONFIRM_RECIPES")]
    public struct RecipeConfirm
    {
        [XmlElement("RESULT")]
        public string Result;
        [XmlElement("DOC_NUM")]
        public string DocNum;
    }
}
