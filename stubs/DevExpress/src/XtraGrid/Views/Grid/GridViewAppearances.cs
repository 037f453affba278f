// Stand-in for DevExpress.XtraGrid.Views.Grid.GridViewAppearances: the appearances of a grid view's parts.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButtonActive { get; } = new AppearanceObject();

        public void Reset()
        {
            foreach (AppearanceObject a in new[] { Row, EvenRow, FocusedRow, FocusedCell, HideSelectionRow, HeaderPanel, FooterPanel, GroupRow, ViewCaption, Empty, ColumnFilterButton, ColumnFilterButtonActive })
                a.Reset();
        }

        /// <summary>
        /// Empty bodies in this stub, so nothing is batched; in DevExpress, BeginUpdate holds back
        /// appearance change notifications until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
