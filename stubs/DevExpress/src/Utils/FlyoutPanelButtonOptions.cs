// Stand-in for DevExpress.Utils.FlyoutPanelButtonOptions: the button panel of a flyout panel.
using System.Collections.ObjectModel;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.Utils
{
    public class FlyoutPanelButtonOptions
    {
        public bool ShowButtonPanel { get; set; }
        public int ButtonPanelHeight { get; set; } = 20;
        public ButtonCollection Buttons { get; } = new ButtonCollection();

        public class ButtonCollection : Collection<IBaseButton>
        {
            public void AddRange(IBaseButton[] buttons) { foreach (var b in buttons) Add(b); }
        }
    }
}
