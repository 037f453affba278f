// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit: the settings of a
// PopupContainerEdit: the panel its drop-down shows.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
        public bool PopupSizeable { get; set; } = true;
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool CloseOnLostFocus { get; set; } = true;
        public bool SuppressMouseEventOnOuterMouseClick { get; set; }

        public override BaseEdit CreateEditor() { return new PopupContainerEdit(); }
    }
}
