/*
 * Event arguments that carry a list of GTIN strings to a handler, which can put a result in
 * Response for the sender to read back.
 */
using System.Collections.Generic;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    public class GTINEventArgs : System.EventArgs
    {
        public System.Collections.Generic.List<string> Gtins { get; private set; }

        public object Response { get; set; }

        public GTINEventArgs(List<string> gtins)
        {
            Gtins = gtins;
        }
    }
}
