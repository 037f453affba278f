/*
 * Looks up item-country rows by country or by invoice item. The base class is built from the load
 * and loadAll delegates, with Id as the key. Every lookup filters the whole list from GetAll. Each
 * Find method returns the first match of its List method, or null when nothing matches; which row
 * comes first follows GetAll's order.
 */
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.DigitalInvoices
{
    /// <summary>
    /// Строки стран строк накладных с поиском по стране и по строке накладной.
    /// </summary>
    public class DigitalInvoiceItemCountryDao : CachedDao<DigitalInvoiceItemCountry, long>
    {
        public DigitalInvoiceItemCountryDao(System.Func<long, DigitalInvoiceItemCountry> load, System.Func<List<DigitalInvoiceItemCountry>> loadAll)
            : base(load, loadAll, x => x.Id)
        {
        }

        public DigitalInvoiceItemCountry FindByIdCountries(long? idCountries)
        {
            return ListByIdCountries(idCountries).FirstOrDefault();
        }

        public List<DigitalInvoiceItemCountry> ListByIdCountries(long? idCountries)
        {
            // A null idCountries matches only rows whose IdCountries is itself null.
            return GetAll().Where(x => x.IdCountries == idCountries).ToList();
        }

        public DigitalInvoiceItemCountry FindByIdDigitalInvoiceItem(long idDigitalInvoiceItem)
        {
            return ListByIdDigitalInvoiceItem(idDigitalInvoiceItem).FirstOrDefault();
        }

        public List<DigitalInvoiceItemCountry> ListByIdDigitalInvoiceItem(long idDigitalInvoiceItem)
        {
            return GetAll().Where(x => x.IdDigitalInvoiceItem == idDigitalInvoiceItem).ToList();
        }
    }
}
