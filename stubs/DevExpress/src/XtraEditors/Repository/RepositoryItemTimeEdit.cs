// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit: the settings of a TimeEdit.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        /// <summary>
        /// Clearing the buttons leaves no spin button, unlike DevExpress's TimeEdit.
        /// </summary>
        public RepositoryItemTimeEdit() { Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime; Mask.EditMask = "T"; Buttons.Clear(); }

        public override BaseEdit CreateEditor() { return new TimeEdit(); }

        public override string GetDisplayText(object editValue)
        {
            return editValue is System.DateTime ? ((System.DateTime)editValue).ToString(string.IsNullOrEmpty(Mask.EditMask) ? "T" : Mask.EditMask) : base.GetDisplayText(editValue);
        }
    }
}
