// Stand-in for DevExpress.Utils.FlyoutPanelBeakOptions: the OptionsBeakPanel of a flyout panel.
namespace DevExpress.Utils
{
    public class FlyoutPanelBeakOptions
    {
        public bool CloseOnOuterClick { get; set; } = true;
    }
}
