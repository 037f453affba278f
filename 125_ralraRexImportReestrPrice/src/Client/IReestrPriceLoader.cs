/*
 * Contract for one file format: it loads a file, fills header and item objects from the current
 * line, and supplies a dialog filter.
 */
namespace ralraRex.ImportReestrPrice.Client
{
  public interface IReestrPriceLoader
  {
    IReestrPriceFile Load(string fileName);

    void AssignReestrPrice(IReestrPriceFile file, BusinessObjects.REESTR_PRICE_FILE reestrPrice);

    string Filter
    {
      get;
    }

    void AssignPriceListItem(IReestrPriceFile file, BusinessObjects.REESTR_PRICE_ITEM reestrPriceItem);

    IReestrPriceLoader New();
  }
}
