// Stand-in for DevExpress.Utils.KeyShortcut: a key combination that triggers a button or bar item.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }

        public Keys Key { get; private set; }
    }
}
