// Stand-in for DevExpress.XtraEditors.LookUpEditBase: an editor whose value is picked from the rows
// of a data source; it shows the picked row's display field.
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEditBase : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEditBase(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEditBase Properties { get { return (RepositoryItemLookUpEditBase)base.Properties; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox != null) { MaskBox.ReadOnly = true; UpdateInnerFromValue(); }
        }

        protected override string FormatValue(object value) { return Properties.GetDisplayText(value); }

        protected override object ParseText(string text) { return EditValue; }

        public override string Text
        {
            get { return Properties.GetDisplayText(EditValue); }
            set { EditValue = Properties.GetKeyValueByDisplayText(value); }
        }

        /// <summary>The data source row of the current value, or null.</summary>
        internal object GetSelectedDataRow() { return Properties.GetDataSourceRowByKeyValue(EditValue); }

        /// <summary>Picks the row of the data source (called from the drop-down).</summary>
        internal void PickRow(object row)
        {
            if (row != null) EditValue = Properties.GetRowValue(row);
        }
    }
}
