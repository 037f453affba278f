/*
 * Modal dialog where the user picks one store in a dictionary select control bound to the STORE
 * plugin. After the dialog returns OK, the caller reads the choice from StoreId and StoreGuid.
 * Both properties read the control's SelectedItem each time they are called and keep no copy of
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Dictionary.Client.DistributionMatrix
{
    /// <summary>
    /// Выбор склада для матрицы распределения: OK возвращает код и глобальный идентификатор склада.
    /// </summary>
    public class DistributionMatrixStoreIdForm : Form
    {
        private readonly MetaPluginDictionarySelectControl editStore;

        public DistributionMatrixStoreIdForm()
        {
            Text = "Склад матрицы распределения";
            ClientSize = new Size(380, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            // Enter or Space opens the STORE dictionary plugin to choose a store.
            editStore = new MetaPluginDictionarySelectControl
                {
                    PluginMnemocode = "STORE",
                    UseEnterToOpenPlugin = true,
                    UseSpaceToOpenPlugin = true,
                    Location = new Point(70, 12),
                    Size = new Size(298, 21)
                };
            // Both buttons close the dialog through their DialogResult alone. OK does not check
            // that a store was picked, so an empty choice still returns OK with StoreId 0 and
            // StoreGuid Guid.Empty.
            var bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(212, 45) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(293, 45) };
            Controls.Add(new Label { Text = "Склад:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(editStore);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>Код выбранного склада (0 - не выбран)</summary>
        public long StoreId
        {
            get { return editStore.SelectedItem != null ? editStore.SelectedItem.Id : 0; }
        }

        /// <summary>Глобальный идентификатор выбранного склада (Guid.Empty - не выбран)</summary>
        public Guid StoreGuid
        {
            get { return editStore.SelectedItem != null ? editStore.SelectedItem.Guid : Guid.Empty; }
        }
    }
}
