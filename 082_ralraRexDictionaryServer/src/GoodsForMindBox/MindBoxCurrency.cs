/*
 * One currency entry, written out as its id and rate attributes.
 */
namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    internal class MindBoxCurrency
    {
        public string Code { get; set; }

        public int Rate { get; set; }
    }
}
