// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPage: a tab of the ribbon, holding groups of items.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage : Component
    {
        private string text = "";

        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }

        public string Name { get; set; }
        public RibbonPageGroupCollection Groups { get; private set; }
        public RibbonControl Ribbon { get; internal set; }

        public string Text { get { return text; } set { text = value ?? ""; OnChanged(); } }

        internal void OnChanged() { if (Ribbon != null) Ribbon.Rebuild(); }
    }
}
