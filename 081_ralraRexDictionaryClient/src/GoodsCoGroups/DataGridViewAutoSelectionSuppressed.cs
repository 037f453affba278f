/*
 * A grid that keeps rows from showing as selected until the user focuses it. A flag, raised on
 * construction, on binding and on leaving, makes each selection change clear itself. Gaining focus
 * lowers the flag, so normal selection resumes.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.GoodsCoGroups
{
    public class DataGridViewAutoSelectionSuppressed : DataGridView
    {
        private bool SuppressAutoSelection { get; set; }

        public DataGridViewAutoSelectionSuppressed()
        {
            SuppressAutoSelection = true;
        }        
        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                // The flag goes up before binding, so any selection the base grid makes while
                // binding is cleared in OnSelectionChanged.
                SuppressAutoSelection = true;
                base.DataSource = value;
                ClearSelectionAndResetSuppression();
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (SuppressAutoSelection)
            {
                ClearSelectionAndResetSuppression();
                return;
            }

            base.OnSelectionChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            SuppressAutoSelection = false;
            base.OnGotFocus(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            SuppressAutoSelection = true;
            base.OnLeave(e);
        }

        private void ClearSelectionAndResetSuppression()
        {
            if (SelectedRows.Count > 0 || SelectedCells.Count > 0)
            {
                ClearSelection();
            }

            // Suppression stays on only while focus is outside the grid, so a rebind during user
            // focus leaves later selections intact.
            SuppressAutoSelection = !ContainsFocus;
        }
    }
}
