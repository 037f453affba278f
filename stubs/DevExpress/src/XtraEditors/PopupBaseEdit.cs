// Stand-in for DevExpress.XtraEditors.PopupBaseEdit: a ButtonEdit whose combo button (or F4) opens a
// drop-down (a WinForms ToolStripDropDown) holding the control that each editor supplies.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown dropDown;
        private Control popupContent;

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupBase(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }

        internal bool IsPopupOpen { get { return dropDown != null && dropDown.Visible; } }

        public event EventHandler BeforePopup { add { Properties.BeforePopup += value; } remove { Properties.BeforePopup -= value; } }

        /// <summary>The control shown in the drop-down, made afresh each time it opens.</summary>
        protected virtual Control CreatePopupContent() { return null; }

        /// <summary>Called when the drop-down closes; accept is true when the user chose a value.</summary>
        protected virtual void OnPopupClosed(Control content, bool accept) { }

        /// <summary>
        /// Internal here, whereas DevExpress makes ShowPopup, ClosePopup and CancelPopup public, so
        /// code outside this assembly cannot open or close the drop-down.
        /// </summary>
        internal void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly || !Enabled) return;
            Properties.RaiseBeforePopup(this);
            var e = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, e);
            if (e.Cancel) return;
            popupContent = CreatePopupContent();
            if (popupContent == null) return;
            Size size = Properties.PopupFormSize.IsEmpty ? new Size(Math.Max(Width, popupContent.Width), popupContent.Height) : Properties.PopupFormSize;
            popupContent.Size = size;
            var host = new ToolStripControlHost(popupContent) { AutoSize = false, Size = size, Margin = Padding.Empty, Padding = Padding.Empty };
            dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoSize = true };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, a) => { var c = popupContent; popupContent = null; if (c != null) OnPopupClosed(c, false); };
            dropDown.Show(this, new Point(0, Height));
            popupContent.Focus();
        }

        /// <summary>Takes the value chosen in the drop-down and closes it.</summary>
        internal void ClosePopup()
        {
            if (!IsPopupOpen) return;
            var c = popupContent;
            popupContent = null;
            if (c != null) OnPopupClosed(c, true);
            dropDown.Close();
        }

        internal void CancelPopup() { if (IsPopupOpen) dropDown.Close(); }

        protected override void OnClickButton(ButtonPressedEventArgs e)
        {
            if (Properties.Buttons.IndexOf(e.Button) == Properties.ActionButtonIndex || e.Button.Kind == ButtonPredefines.Combo)
            {
                if (IsPopupOpen) CancelPopup(); else ShowPopup();
            }
            base.OnClickButton(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) { ShowPopup(); e.Handled = true; }
            base.OnKeyDown(e);
        }
    }
}
