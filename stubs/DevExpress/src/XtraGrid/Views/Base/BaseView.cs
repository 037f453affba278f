// Stand-in for DevExpress.XtraGrid.Views.Base.BaseView: a view of a GridControl's data. It raises the
// click, double-click and key-down events of the grid with itself as the sender.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        private int lockCount;

        public string Name { get; set; }
        public string ViewCaption { get; set; } = "";

        /// <summary>The grid control that shows the view.</summary>
        public GridControl GridControl
        {
            get { return gridControl; }
            set { if (gridControl == value) return; gridControl = value; OnGridControlChanged(); }
        }

        protected virtual void OnGridControlChanged() { }

        protected bool IsLocked { get { return lockCount > 0; } }

        public virtual void BeginInit() { lockCount++; }
        public virtual void EndInit() { EndUpdate(); }
        public virtual void BeginUpdate() { lockCount++; }
        public virtual void EndUpdate() { if (lockCount > 0) lockCount--; if (lockCount == 0) OnUnlocked(); }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }

        /// <summary>Called when the last BeginUpdate is closed, to show the changes.</summary>
        protected virtual void OnUnlocked() { }

        public virtual void RefreshData() { }
        public void Focus() { if (gridControl != null) gridControl.Focus(); }

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;

        internal void RaiseClick(EventArgs e) { Click?.Invoke(this, e); }
        internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
    }
}
