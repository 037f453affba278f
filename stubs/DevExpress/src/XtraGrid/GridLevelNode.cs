// Stand-in for DevExpress.XtraGrid.GridLevelNode: a master-detail level of a grid (a relation and the
// view whose columns show its detail rows).
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }
}
