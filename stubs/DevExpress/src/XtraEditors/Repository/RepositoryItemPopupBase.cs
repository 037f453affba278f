// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemPopupBase: the settings of an editor
// with a drop-down (its combo button and popup events).
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase() { Buttons[0].Kind = ButtonPredefines.Combo; }

        public Size PopupFormSize { get; set; }

        /// <summary>The index of the button that opens the drop-down.</summary>
        public int ActionButtonIndex { get; set; }

        public event EventHandler BeforePopup;
        public event CancelEventHandler QueryPopUp;

        internal void RaiseBeforePopup(object sender) { BeforePopup?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseQueryPopUp(object sender, CancelEventArgs e) { QueryPopUp?.Invoke(sender, e); }

        public override BaseEdit CreateEditor() { return new PopupBaseEdit(); }
    }
}
