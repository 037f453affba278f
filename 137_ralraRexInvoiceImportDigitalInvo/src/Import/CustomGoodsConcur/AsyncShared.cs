/*
 * AsyncShared is a change counter that Set increments. AsyncState records the counter when it is
 * built, and IsModified reports any Set since then; the matching loops poll it to drop work that
 * is no longer wanted.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class AsyncShared
    {
        private int _state;

        public int State
        {
            get { return _state; }
        }

        public void Set()
        {
            _state++;
        }
    }

    public class AsyncState
    {
        private readonly int _state;
        private readonly AsyncShared _sync;

        public AsyncState(AsyncShared sync)
        {
            _sync = sync;
            _state = sync.State;
        }

        public bool IsModified()
        {
            return _state != _sync.State;
        }
    }
}
