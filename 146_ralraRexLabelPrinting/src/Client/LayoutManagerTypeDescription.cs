/*
 * Pairs a LayoutManagerType with its Russian display text for use in a list or combo box. ToString
 * gives the text, and Equals compares by the wrapped enum value.
 */
using System;
using System.ComponentModel;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    public class LayoutManagerTypeDescription
    {
        LayoutManagerType layoutManager;
        string description;

        public LayoutManagerType LayoutManager
        {
            get { return layoutManager; }
        }

        public string Description
        {
            get { return description; }
        }

        public LayoutManagerTypeDescription(LayoutManagerType layoutManager)
        {
            this.layoutManager = layoutManager;
            // Only TemplateXml and Direct get a text; for any other value description stays null,
            // so ToString returns null.
            switch (layoutManager)
            {
                case LayoutManagerType.TemplateXml:
                    description = "Печать ценников и этикеток используя шаблоны xml.";
                    break;
                case LayoutManagerType.Direct:
                    description = "Печать ценников и этикеток используя прямую печать в порт.";
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Two descriptions are equal when they wrap the same enum value, so a new instance matches
        /// one already in a list. For any other object, comparison falls back to the base Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as LayoutManagerTypeDescription;
            if (item != null)
            {
                return item.layoutManager == layoutManager;
            }
            return base.Equals(obj);
        }
    }
}
