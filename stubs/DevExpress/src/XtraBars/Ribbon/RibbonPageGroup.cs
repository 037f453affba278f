// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageGroup: a captioned group of items on a ribbon page.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroup : Component
    {
        private string text = "";

        public RibbonPageGroup()
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.CollectionChanged += (s, e) => OnChanged();
        }

        public string Name { get; set; }
        public bool ShowCaptionButton { get; set; } = true;
        public bool AllowTextClipping { get; set; } = true;
        public RibbonPageGroupState State { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public RibbonPage Page { get; internal set; }

        public string Text { get { return text; } set { text = value ?? ""; OnChanged(); } }

        private void OnChanged() { if (Page != null) Page.OnChanged(); }
    }
}
