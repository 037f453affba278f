using System;

namespace ralraRex.Data.Interchange
{
    public enum ExchangeDocumentStatus
    {
        Created = 0,
        Imported = 1,
        Deleted = 2,
        Error = 3
    }

    [Flags]
    public enum ImportFlags : byte
    {
        None = 0,
        Unprocess = 1,
        Save = 2,
        Process = 4,
        ProcessLotMovements = 8,

        /// <summary>
        /// All is Unprocess, Save and Process (1+2+4=7) and does not include ProcessLotMovements
        /// (8).
        /// </summary>
        All = 7,

        /// <summary>
        /// The lot movements of the local copy are deleted before it is saved again.
        /// </summary>
        ClearDeltas = 16
    }
}
