using ralraRex.MetaData.Core;

namespace ralraRex.Export.BusinessObjects
{
    /// <summary>
    /// Margin total per store, keyed by A_COD.
    /// </summary>
    public class DATA_MARGIN
    {
        public long A_COD { get; set; }
        public string CONTRACTOR_NAME { get; set; }
        public decimal SUMM { get; set; }
    }
}
