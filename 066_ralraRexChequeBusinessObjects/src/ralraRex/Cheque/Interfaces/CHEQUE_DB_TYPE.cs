/*
 * Static array holding four cheque type code strings.
 */
#region Using Directives


#endregion 

namespace ralraRex.Cheque.Interfaces
{
    public class CHEQUE_DB_TYPE
    {
        public static readonly string[] CHEQUE_DB_TYPES = {"SELL","RETURN","PAYMENT","REQUISITIONING"};
    }
}
