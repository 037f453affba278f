/*
 * Holds a cheque as a list of items; the constructor starts it empty, but the setter can replace
 * it, even with null.
 */
using System.Collections.Generic;

namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class ERecipeCheque
    {
        private List<ERecipeChequeItem> chequeItems;
        public ERecipeCheque()
        {
            CHEQUE_ITEMS = new List<ERecipeChequeItem>();
        }
        public List<ERecipeChequeItem> CHEQUE_ITEMS
        {
            get { return chequeItems; }
            set { chequeItems = value; }
        }
    }
}
