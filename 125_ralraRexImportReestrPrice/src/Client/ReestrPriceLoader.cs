/*
 * Loader for the SST format. It declares header and body columns on an SSTFileEx and reads the
 * file. Later it copies values at the file's current position into a REESTR_PRICE_FILE for header
 * fields and into a REESTR_PRICE_ITEM for body fields, converting them with Utils. The file passed
 * to either Assign method must be an SSTFile, such as the one Load returns; otherwise the cast
 * throws InvalidCastException.
 */
using System.Text;
using System.Windows.Forms;

using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.ImportReestrPrice.Client
{
  public class ReestrPriceLoader : IReestrPriceLoader
  {
    #region IReestrPriceLoader Members

    public IReestrPriceFile Load(string fileName)
    {
      SSTFileEx file = new SSTFileEx();
      
      InitColumns(file);

      file.ReadFile(fileName);

      return file;
    }

    private void InitColumns(SSTFile file)
    {
       // The header columns DATE_CREATED and ITEMS_COUNT feed AssignReestrPrice. The six body
       // columns feed AssignPriceListItem under the same names.
       file.CreateColumnDate( SSTColumnLocation.Header, "DATE_CREATED" );
       file.CreateColumnNumber( SSTColumnLocation.Header, "ITEMS_COUNT", 5, 0 );

			 file.CreateColumnNumber( SSTColumnLocation.Body, "GOODS_CODE", 6, 0 );
			 file.CreateColumnString( SSTColumnLocation.Body, "GOODS_NAME", 128 );
			 file.CreateColumnString( SSTColumnLocation.Body, "PRODUCER_NAME", 64 );
       file.CreateColumnDate( SSTColumnLocation.Body, "REESTR_REGISTRATION_DATE" );
			 file.CreateColumnNumber( SSTColumnLocation.Body, "REESTR_PRICE", 15, 2 );
			 file.CreateColumnString( SSTColumnLocation.Body, "CATEGORIES", 250 );
    }

    public void AssignReestrPrice(IReestrPriceFile file, BusinessObjects.REESTR_PRICE_FILE reestrPrice)
    {
        object val = ((SSTFile)file).GetValue(SSTColumnLocation.Header, "DATE_CREATED");
        reestrPrice.DATE_CREATED = Utils.GetDate(val);

        val = ((SSTFile)file).GetValue(SSTColumnLocation.Header, "ITEMS_COUNT");
        reestrPrice.ITEMS_COUNT = Utils.GetLong(val);
    }
    
    public string Filter
    {
      // An OpenFileDialog filter in the form description|pattern, which lists only .sst files.
      get { return "SST файлы|*.sst"; }
    }

    public void AssignPriceListItem(IReestrPriceFile file, REESTR_PRICE_ITEM reestrPriceItem)
    {
        object val = ((SSTFile)file).GetValue(SSTColumnLocation.Body, "GOODS_CODE");
        reestrPriceItem.GOODS_CODE = Utils.GetLong(val);

        val = ((SSTFile)file).GetValue(SSTColumnLocation.Body, "GOODS_NAME");
        reestrPriceItem.GOODS_NAME = Utils.GetString(val);

        val = ((SSTFile)file).GetValue(SSTColumnLocation.Body, "PRODUCER_NAME");
        reestrPriceItem.PRODUCER_NAME = Utils.GetString(val);

        val = ((SSTFile)file).GetValue(SSTColumnLocation.Body, "REESTR_REGISTRATION_DATE");
        reestrPriceItem.REESTR_REGISTRATION_DATE = Utils.GetDate(val);

        val = ((SSTFile)file).GetValue(SSTColumnLocation.Body, "REESTR_PRICE");
        reestrPriceItem.REESTR_PRICE = Utils.GetDecimal(val);

        val = ((SSTFile)file).GetValue(SSTColumnLocation.Body, "CATEGORIES");
        reestrPriceItem.CATEGORIES = Utils.GetString(val);
    }

    /// <summary>
    /// Returns a new instance. The class has no fields, so no state is carried over.
    /// </summary>
    public IReestrPriceLoader New()
    {
      return new ReestrPriceLoader();
    }

    #endregion

    /// <summary>
    /// The text shown for this loader in the file-type combo box.
    /// </summary>
    public override string ToString()
    {
      return "Реестровые цены (med.sst)";
    }
  }
}
