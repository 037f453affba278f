// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTextEdit: the settings of a TextEdit.
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;

        public MaskProperties Mask { get; } = new MaskProperties();

        /// <summary>Whether Enter validates the editor's value.</summary>
        public bool ValidateOnEnterKey { get; set; }

        /// <summary>Whether the selection hides when the editor loses focus.</summary>
        public bool HideSelection { get { return hideSelection; } set { hideSelection = value; OnPropertiesChanged(); } }
        private bool hideSelection = true;

        public int MaxLength { get { return maxLength; } set { maxLength = value; OnPropertiesChanged(); } }

        public override BaseEdit CreateEditor() { return new TextEdit(); }

        public override string GetDisplayText(object editValue)
        {
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType != MaskType.None && editValue != null && !(editValue is System.DBNull))
                return Mask.Format(editValue);
            return base.GetDisplayText(editValue);
        }
    }
}
