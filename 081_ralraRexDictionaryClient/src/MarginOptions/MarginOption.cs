/*
 * Holds two integer bounds and a string margin value as plain settable properties, with no logic.
 */
using ralraRex.Dictionary.BusinessObjects;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.MarginOptions
{
    public class MarginOption
    {
        public int MARGIN_LOT_LEFT { get; set; }
        public int MARGIN_LOT_RIGHT { get; set; }
        public string MARGIN_VALUE { get; set; }
    }

}
