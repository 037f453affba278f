// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit: the settings of a CheckEdit:
// its caption and the values that stand for checked and unchecked.
using System;
using DevExpress.Data;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "";

        public string Caption { get { return caption; } set { caption = value ?? ""; OnPropertiesChanged(); } }
        /// <summary>Whether the value stands for checked: true, or a number other than 0.</summary>
        internal bool IsChecked(object value)
        {
            if (value is bool) return (bool)value;
            return value is IConvertible && !(value is string) && !(value is DBNull) && !ListAccess.ValuesEqual(value, 0);
        }

        internal object ValueFor(bool isChecked) { return isChecked; }

        public override BaseEdit CreateEditor() { return new CheckEdit(); }
        public override ViewInfo.BaseEditViewInfo CreateViewInfo() { return new ViewInfo.CheckEditViewInfo(this); }
        public override Drawing.BaseEditPainter CreatePainter() { return new Drawing.CheckEditPainter(); }

        public override string GetDisplayText(object editValue) { return IsChecked(editValue) ? "Да" : "Нет"; }
    }
}
