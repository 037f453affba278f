// Stand-in for DevExpress.XtraGrid.Views.Card.CardOptionsView: what a card view shows.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardOptionsView
    {
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowCardExpandButton { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public bool ShowQuickCustomizeButton { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }
}
