// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemDateEdit: the settings of a DateEdit.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit() { Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime; Mask.EditMask = "d"; }

        /// <summary>The settings of the time part of the drop-down calendar.</summary>
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();

        public override BaseEdit CreateEditor() { return new DateEdit(); }

        public override string GetDisplayText(object editValue)
        {
            if (!(editValue is DateTime)) return base.GetDisplayText(editValue);
            var d = (DateTime)editValue;
            if (DisplayFormat.FormatType != Utils.FormatType.None && !string.IsNullOrEmpty(DisplayFormat.FormatString)) return DisplayFormat.GetDisplayText(d);
            return d.ToString(string.IsNullOrEmpty(Mask.EditMask) ? "d" : Mask.EditMask);
        }
    }
}
