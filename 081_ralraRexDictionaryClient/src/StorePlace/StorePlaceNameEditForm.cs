/*
 * Modal dialog that renames a STORE_PLACE in place. The text box starts with the object's current
 * NAME. OK runs Apply, which writes the trimmed text into the object and asks
 * StorePlaceController.Validate to accept it. Cancel closes without touching the object.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Правка наименования места хранения. OK записывает наименование, если место хранения с
    /// ним проходит проверки контроллера (наименование, схема, уникальность); иначе прежнее
    /// наименование возвращается и окно остаётся открытым.
    /// </summary>
    public class StorePlaceNameEditForm : Form
    {
        private readonly STORE_PLACE _storePlace;
        private readonly StorePlaceController _controller;
        private readonly TextBox tbName;

        public StorePlaceNameEditForm(STORE_PLACE storePlace, StorePlaceController controller)
        {
            _storePlace = storePlace;
            _controller = controller;

            Text = "Наименование места хранения";
            ClientSize = new Size(420, 75);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            tbName = new TextBox { Location = new Point(12, 12), Size = new Size(396, 21), Text = storePlace.NAME };
            var bOk = new Button { Text = "OK", Location = new Point(252, 42) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(333, 42) };
            // The dialog closes only when Apply returns true; otherwise it stays open so the name
            // can be corrected.
            bOk.Click += (s, e) => { if (Apply()) DialogResult = DialogResult.OK; };
            Controls.Add(tbName);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        internal bool Apply()
        {
            // The name is set on the object before validation because Validate checks the store
            // place itself. Restoring oldName on rejection keeps the caller's object unchanged:
            // with NAME "A1" and typed text "  B2 ", NAME becomes "B2", and if Validate rejects
            // it, NAME goes back to "A1".
            string oldName = _storePlace.NAME;
            _storePlace.NAME = tbName.Text.Trim();
            if (_controller.Validate(_storePlace))
                return true;
            _storePlace.NAME = oldName;
            return false;
        }
    }
}
