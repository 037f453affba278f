/*
 * Carries one GetSupplier result: the queried A_COD, the contractor id and the name.
 */
namespace ralraRex.MidaVel
{
    class Supplier
    {
        public double ACod { get; set; }
        public long IdSupplier { get; set; }
        public string Name { get; set; }
    }
}
