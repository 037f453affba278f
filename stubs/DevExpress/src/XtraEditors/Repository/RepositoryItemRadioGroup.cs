// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup: the options of a RadioGroup.
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }

        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public bool AllowMouseWheel { get; set; } = true;
        public bool AllowAsyncSelection { get; set; }

        public override BaseEdit CreateEditor() { return new RadioGroup(); }

        public override string GetDisplayText(object editValue)
        {
            foreach (RadioGroupItem i in Items) if (ListAccess.ValuesEqual(i.Value, editValue)) return i.Description;
            return base.GetDisplayText(editValue);
        }
    }
}
