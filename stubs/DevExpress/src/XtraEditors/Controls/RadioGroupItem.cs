// Stand-in for DevExpress.XtraEditors.Controls.RadioGroupItem: an option of a radio group: its value and text.
namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }

        public object Value { get; set; }
        public string Description { get; set; }
    }
}
