/*
 * Checks shared form pieces against small stubs: DialogBase paging through an IDocumentsForm,
 * SmartManager moving values between bound controls and an object, the OK handling of
 * ucEditControlBase, and the command shortcuts of ralraRexContextMenu. Buttons are found by name
 * with a recursive Find. Forms are shown first, so handles exist before the code under test runs.
 */
using System.Windows.Forms;
using ralraRex.Controls.Windows;
using ralraRex.Interfaces;
using Xunit;

namespace ralraRex.Controls.Tests
{
    public class FormTests
    {
        private class Documents : IDocumentsForm
        {
            public int Position;
            public long CurrentMasterId { get { return Position + 1; } }
            public bool IsFirstMasterRow { get { return Position == 0; } }
            public bool IsLastMasterRow { get { return Position == 2; } }
            public void PrevDocument() { Position--; }
            public void NextDocument() { Position++; }
            public void MasterRowUpdate(object item) { }
        }

        [Fact]
        public void ADialogPagesThroughItsListAndDisablesTheButtonsAtTheEnds()
        {
            Documents documents = new Documents();
            using (DialogBase dialog = new DialogBase())
            {
                dialog.Show();
                dialog.InitForm(documents, EEditMode.Edit);
                Button prev = (Button)dialog.Controls.Find("buttonPrev", true)[0];
                Button next = (Button)dialog.Controls.Find("buttonNext", true)[0];
                // At position 0 only Next can be used.
                Assert.False(prev.Enabled);
                Assert.True(next.Enabled);

                // Two steps from 0 reach the last row, 2.
                next.PerformClick();
                next.PerformClick();
                Assert.Equal(2, documents.Position);
                Assert.True(prev.Enabled);
                Assert.False(next.Enabled);
            }
        }

        [Fact]
        public void SmartControlsLoadSaveAndReportChangesOfTheirDataMembers()
        {
            // IS_ACTIVE is an int, while the SmartCheck bound to it takes a bool. Save is expected
            // to write true back as 1.
            Goods goods = new Goods { NAME = "Аспирин", IS_ACTIVE = 0 };
            using (Form form = new Form())
            {
                Panel panel = new Panel();
                SmartText name = new SmartText { DataMember = "NAME" };
                SmartCheck active = new SmartCheck { DataMember = "IS_ACTIVE" };
                panel.Controls.Add(name);
                panel.Controls.Add(active);
                form.Controls.Add(panel);

                // The controls sit inside a panel, so Load and Save must reach nested children.
                SmartManager.Load(form, goods);
                Assert.Equal("Аспирин", name.Value);
                Assert.False(SmartManager.Changed(form));

                name.Value = "Аспирин Кардио";
                active.Value = true;
                Assert.True(SmartManager.Changed(form));
                SmartManager.Save(form, goods);
                Assert.Equal("Аспирин Кардио", goods.NAME);
                Assert.Equal(1, goods.IS_ACTIVE);
                Assert.False(name.IsChanged);
            }
        }

        /// <summary>
        /// A stub editor: validation can be switched, the record always counts as changed, and
        /// every save is counted.
        /// </summary>
        private class Editor : ucEditControlBase
        {
            public bool Valid;
            public int Saves;
            protected override bool ValidateControls() { return Valid; }
            protected override bool IsRecordChanged { get { return true; } }
            protected override void SetBusinessObject() { Saves++; }
        }

        [Fact]
        public void OKKeepsAnInvalidRecordOpenAndSavesAValidOneWhenEditingContinues()
        {
            int closings = 0;
            using (Form form = new Form())
            {
                Editor editor = new Editor { IsOnForm = true };
                form.Controls.Add(editor);
                form.FormClosing += (s, e) => closings++;
                form.Show();
                Button ok = (Button)editor.Controls.Find("buttonOK", true)[0];

                // Validation fails, so the record is neither saved nor closed.
                ok.PerformClick();
                Assert.Equal(0, closings);
                Assert.Equal(0, editor.Saves);

                editor.Valid = true;
                // With ContinueEdit set, the valid record is saved once and the form stays open.
                editor.ContinueEdit = true;
                ok.PerformClick();
                Assert.Equal(1, editor.Saves);
                Assert.Equal(0, closings);
            }
        }

        public class Goods
        {
            public string NAME { get; set; }
            public int IS_ACTIVE { get; set; }
        }

        private class KeySource : TextBox
        {
            /// <summary>
            /// Exposes the protected OnKeyDown, so a key can be raised without focus.
            /// </summary>
            public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        }

        [Fact]
        public void AContextMenuItemNamedAfterACommandRunsOnTheCommandsKey()
        {
            int clicks = 0;
            using (KeySource source = new KeySource())
            using (ralraRexContextMenu menu = new ralraRexContextMenu())
            {
                menu.MenuItems.Add("add", (s, e) => clicks++);
                // The source control is attached before InitializeMenu, which is where the
                // shortcut is expected to be wired.
                menu.SetSourceControl(source);
                menu.InitializeMenu();

                // The item text add is expected to bind to Insert; F2 leaves the count at 1.
                source.Press(Keys.Insert);
                Assert.Equal(1, clicks);
                source.Press(Keys.F2);
                Assert.Equal(1, clicks);
            }
        }
    }
}
