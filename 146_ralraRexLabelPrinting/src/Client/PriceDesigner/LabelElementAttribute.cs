/*
 * Attaches a name, display text and description to a code element for reading back by reflection;
 * having no AttributeUsage, it can be applied to any target, once per element.
 */
namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Client;

    using System;

    public class LabelElementAttribute : Attribute
    {
        public string Name;
        public string Text;
        public string Description;

        
        public LabelElementAttribute(string name, string text, string description) {
            this.Name = name;
            this.Text = text;
            this.Description = description;
        }

        /// <summary>
        /// Name is left null by this constructor, so readers of the attribute must allow for a
        /// missing name.
        /// </summary>
        public LabelElementAttribute(string text, string description) {
            this.Text = text;
            this.Description = description;
        }
    }
}
