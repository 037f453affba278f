/*
 * Two-property column whose grid column is a DataGridViewPopupColumn, so cells get its action
 * buttons while the text still shows both properties. It reuses the parent's Format through the
 * same CellFormatting subscription. Picking the value is left to whoever handles the column's
 * ActionButtonClick.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>
    /// Колонка двух свойств (MetaGeColumnDual) с кнопками выбора и очистки: значение выбирает
    /// обработчик ActionButtonClick колонки (DataGridViewPopupColumn), который назначает форма.
    /// </summary>
    [Serializable]
    public class MetaGeColumnDualSearch : MetaGeColumnDual
    {
        protected override DataGridViewColumn CreateDualColumn()
        {
            return new DualPopupColumn();
        }

        private class DualPopupColumn : DataGridViewPopupColumn, IDualColumn
        {
            private DataGridView attachedGrid;

            public string SecondPropertyName { get; set; }

            protected override void OnDataGridViewChanged()
            {
                base.OnDataGridViewChanged();
                // The formatting handler moves with the column from the old grid to the new one,
                // so only the current grid is formatted.
                if (attachedGrid != null)
                    attachedGrid.CellFormatting -= Grid_CellFormatting;
                attachedGrid = DataGridView;
                if (attachedGrid != null)
                    attachedGrid.CellFormatting += Grid_CellFormatting;
            }

            private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
            {
                Format(this, SecondPropertyName, e);
            }

            public override object Clone()
            {
                DualPopupColumn clone = (DualPopupColumn)base.Clone();
                // Keeps the second property name on clones, since the base popup column does not
                // know it.
                clone.SecondPropertyName = SecondPropertyName;
                return clone;
            }
        }
    }
}
