/*
 * A Yes/No flag for an internal barcode; Yes is declared first, so it is 0 and is the default of
 * an unset field.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;

using ralraRex.Dictionary.Client;

namespace ralraRex.Dictionary.Client.Store
{
    public enum IsInternalBarcode
    {
        Yes,
        No
    }
}
