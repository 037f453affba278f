// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit: the settings of a
// ButtonEdit: its buttons, whether its text can be typed, and the ButtonClick event.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Add(new EditorButton());
            Buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public EditorButtonCollection Buttons { get; private set; }

        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnPropertiesChanged(); } }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { ButtonClick?.Invoke(sender, e); }

        public override BaseEdit CreateEditor() { return new ButtonEdit(); }
    }
}
