/*
 * Holds the recipient's code from LoadCodes; zero means none was found.
 */
namespace ralraRex.MidaVel
{
    internal class ContextDataCodes
    {
        public long CONTRACTOR_CODE { get; set; }

        public bool IsEmptyContractor { get { return CONTRACTOR_CODE == 0; } }
    }
}
