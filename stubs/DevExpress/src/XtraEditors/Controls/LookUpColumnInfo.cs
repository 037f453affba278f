// Stand-in for DevExpress.XtraEditors.Controls.LookUpColumnInfo: a column of a LookUpEdit's drop-down.
namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() : this("", "", 0) { }
        public LookUpColumnInfo(string fieldName) : this(fieldName, fieldName, 0) { }
        /// <summary>
        /// The width is ignored here, while DevExpress keeps it as the column's Width.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption, int width) { FieldName = fieldName; Caption = caption; Visible = true; }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
    }
}
