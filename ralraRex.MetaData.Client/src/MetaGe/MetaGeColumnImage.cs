/*
 * Metadata column shown as an image column whose pictures are scaled to fit the cell while keeping
 * their proportions.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>Колонка рисунка (Image или байты рисунка).</summary>
    [Serializable]
    public class MetaGeColumnImage : MetaGeColumn
    {
        protected override DataGridViewColumn CreateColumn()
        {
            DataGridViewImageColumn column = new DataGridViewImageColumn();
            column.ImageLayout = DataGridViewImageCellLayout.Zoom;
            return column;
        }
    }
}
