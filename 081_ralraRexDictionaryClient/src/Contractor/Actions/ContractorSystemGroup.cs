/*
 * Lists contractor system groups; Unknown is 0, so an unset value reads as Unknown, and the named
 * groups run from 1 to 4.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;

using ralraRex.Dictionary.Client;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    public enum ContractorSystemGroup
    {
        Unknown = 0,
        Custom = 1,
        CLIENT = 2,
        LPU = 3,
        DISTRIBUTOR = 4
    }
}
