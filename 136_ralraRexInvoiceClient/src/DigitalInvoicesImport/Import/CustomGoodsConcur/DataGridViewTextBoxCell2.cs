using System.Windows.Forms;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Текстовая ячейка полного вида таблицы сопоставления: длинные наименования переносятся по строкам.
    /// </summary>
    public class DataGridViewTextBoxCell2 : DataGridViewTextBoxCell
    {
        public DataGridViewTextBoxCell2()
        {
            Style.WrapMode = DataGridViewTriState.True;
        }
    }
}
