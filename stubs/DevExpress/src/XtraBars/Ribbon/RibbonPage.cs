// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPage: a tab of the ribbon, holding groups of items.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage : Component
    {
        private string text = "";
        private bool visible = true;

        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string text) : this() { this.text = text ?? ""; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public RibbonPageGroupCollection Groups { get; private set; }
        public RibbonControl Ribbon { get; internal set; }

        public string Text { get { return text; } set { text = value ?? ""; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }

        internal void OnChanged() { if (Ribbon != null) Ribbon.Rebuild(); }
    }
}
