/*
 * Holds one marginality band, a lower and upper bound with a colour value, and moves its three
 * numbers to and from XML child nodes named Down, Up and ColorValue; IsDownReadOnly lives only in
 * memory, since neither ToXml nor FromXml touches it.
 */
namespace ralraRex.Client.Core.Constants
{
    using ralraRex.MetaData.Server;
    using System;
    using System.Xml;

    [XmlProperty]
    public class MarginalitySummaryRange
    {
        [XmlProperty("Down")]
        public decimal Down { get; set; }

        [XmlProperty("Up")]
        public decimal Up { get; set; }

        [XmlProperty("ColorValue")]
        public decimal ColorValue { get; set; }

        public bool IsDownReadOnly { get; set; }

        public void ToXml(XmlNode root)
        {
            ralraRex.MetaData.Core.Utils.AddNode(root, "Down", Down);
            ralraRex.MetaData.Core.Utils.AddNode(root, "Up", Up);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ColorValue", ColorValue);
        }

        /// <summary>
        /// The explicit None = 1 makes the later members 2 through 6 (Blue = 2, Red = 6), and each
        /// Description names a 16x16 circle image.
        /// </summary>
        public enum ColorValueImage
        {
            None = 1,

            [System.ComponentModel.Description("circle_blue_16x16.png")]
            Blue,

            [System.ComponentModel.Description("circle_green_16x16.png")]
            Green,

            [System.ComponentModel.Description("circle_yellow_16x16.png")]
            Yellow,

            [System.ComponentModel.Description("circle_orange_16x16.png")]
            Orange,

            [System.ComponentModel.Description("circle_red_16x16.png")]
            Red
        }

        /// <summary>
        /// Called once per child node, and a node with any other name leaves the object unchanged.
        /// </summary>
        public void FromXml(XmlNode node)
        {
            if (node.Name == "Down") { Down = Convert.ToDecimal(node.InnerText, System.Globalization.CultureInfo.InvariantCulture); return; }
            if (node.Name == "Up") { Up = Convert.ToDecimal(node.InnerText, System.Globalization.CultureInfo.InvariantCulture); return; }
            if (node.Name == "ColorValue") { ColorValue = Convert.ToDecimal(node.InnerText); return; }
        }
    }
}
