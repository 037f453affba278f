// Stand-in for DevExpress.XtraGrid.Views.Card.CardView: a view that shows each row as a card of fields;
// the stand-in grid shows the cards as rows.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : ColumnView
    {
        public CardOptionsBehavior OptionsBehavior { get; } = new CardOptionsBehavior();
        public CardOptionsView OptionsView { get; } = new CardOptionsView();
        public int FocusedCardTopFieldIndex { get; set; }
        public int MaximumCardColumns { get; set; } = -1;
        public string PaintStyleName { get; set; } = "";
        public ScrollVisibility VertScrollVisibility { get; set; }
    }
}
