/*
 * Carries a goods id, a contractor id and a group string together.
 */
namespace ralraRex.SupplierDataCheck.Models
{
    public class SupplierDataCheckAp
    {
        public long IdGoods { get; set; }
        
        public long IdContractor { get; set; }
        
        public string Group { get; set; }
    }
}
