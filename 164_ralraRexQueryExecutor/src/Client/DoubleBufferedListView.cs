/*
 * A ListView that turns on double buffering as soon as it is built.
 */
using System.Windows.Forms;

namespace ralraRex.QueryExecutor.Client
{
    public class DoubleBufferedListView : ListView
    {
        public DoubleBufferedListView()
        {
            DoubleBuffered = true;
        }
    }
}
