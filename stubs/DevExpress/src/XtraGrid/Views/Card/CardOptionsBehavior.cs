// Stand-in for DevExpress.XtraGrid.Views.Card.CardOptionsBehavior: what the user may do with cards.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool AllowExpandCollapse { get; set; } = true;
        public bool FieldAutoHeight { get; set; }
    }
}
