/*
 * Loader for the semicolon-separated CSV format. Columns are declared by position on a CSVFileEx,
 * the file is read, and item values are taken by name from the current line. Only the goods code,
 * name and price come from the file. The registration date is the import time, and the producer
 * and categories are left unset.
 */
using System;
using System.Text;
using System.Windows.Forms;

using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.ImportReestrPrice.Client
{
  public class ReestrPriceLoaderCSV : IReestrPriceLoader
  {
    #region IReestrPriceLoader Members

    public IReestrPriceFile Load(string fileName)
    {
      CSVFileEx file = new CSVFileEx();

      InitColumns(file);

      file.ReadFile(fileName);

      return file;
    }

    private void InitColumns(CSVFile file)
    {
      // All nine columns are declared even though only three are read, because the order of
      // declaration fixes each field's index. GOODS_CODE is field 1, GOODS_NAME is field 2 and
      // REESTR_PRICE is field 8.
      file.CreateColumnString("NPP", 254);

      file.CreateColumnNumber("GOODS_CODE", 6, 0);
      file.CreateColumnString("GOODS_NAME", 254);
      file.CreateColumnString("LEK_FORM", 254);
      file.CreateColumnString("DOSAGE", 254);
      file.CreateColumnString("PRODUCER", 254);
      file.CreateColumnString("MIN_REG", 254);
      file.CreateColumnString("MAX_PRICE_SUP", 254);
      file.CreateColumnNumber("REESTR_PRICE", 17, 4);
    }

    public void AssignReestrPrice(IReestrPriceFile file, REESTR_PRICE_FILE item)
    {
    }

    public string Filter
    {
      get { return "CSV файлы|*.csv"; }
    }

    public void AssignPriceListItem(IReestrPriceFile file, REESTR_PRICE_ITEM reestrPriceItem)
    {
        object val = ((CSVFile)file).GetValue("GOODS_CODE");
        reestrPriceItem.GOODS_CODE = Utils.GetLong(val);

        val = ((CSVFile)file).GetValue("GOODS_NAME");
        reestrPriceItem.GOODS_NAME = Utils.GetString(val);

        reestrPriceItem.REESTR_REGISTRATION_DATE = DateTime.Now;

        val = ((CSVFile)file).GetValue("REESTR_PRICE");
        reestrPriceItem.REESTR_PRICE = Utils.GetDecimal(val);
    }

    public IReestrPriceLoader New()
    {
      return new ReestrPriceLoaderCSV();
    }

    #endregion

    public override string ToString()
    {
      return "Реестровые цены (*.csv)";
    }



  }
}
