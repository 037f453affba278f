/*
 * Holds the data the presenter fills: a list of items, each with ids, a name, a target quantity
 * and the codes collected so far. An item counts as done once its Kiz count reaches Quantity.
 */
using System.Collections.Generic;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public class GTINItemModel
    {
        public List<GTINItem> Items { get; private set; }


        public GTINItemModel()
        {
            Items = new List<GTINItem>();
        }
    }

    public class GTINItem
    {
        public System.Guid Id { get; set; }

        public System.Guid LotId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The presenter raises a negative value to 0 before use.
        /// </summary>
        public int Quantity { get; set; }

        public List<string> Kiz { get; private set; }


        public GTINItem()
        {
            Kiz = new List<string>();
        }
    }
}
