using System.Drawing.Printing;
using System.Drawing.Imaging;
using ralraRex.MetaData.Core;
using ralraRex.Common;
using ralraRex.Server.Core;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// The row and column are passed before sender, which is the reverse of the usual event
    /// signature.
    /// </summary>
    public delegate void DataRowInsertingInExcelHandler(int row, int column, object sender);
        
    /// <summary>
    /// Делегат, срабатывающий после ввода количества ценников на печать
    /// </summary>
    /// <param name="sender">отправитель события</param>
    /// <param name="e">аргументы для обработки события</param>
    public delegate void CustomLabelsCountEventHandler(object sender, CustomLabelsCountEventArgs e);
}
