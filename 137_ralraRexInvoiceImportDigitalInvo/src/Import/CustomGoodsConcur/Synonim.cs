/*
 * Holds one group of interchangeable words; each key is rated against every word, and the best
 * rating counts.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class Synonim
    {
        private readonly string[] _words;

        public string[] Words
        {
            get { return _words; }
        }

        public Synonim(string[] words)
        {
            _words = words;
        }
    }
}
