/*
 * Distributes source-lot KIZ marking rows from a loaded DataTable onto the document items they
 * belong to, matching on ID_DOCUMENT_ITEM. Items are first indexed by that ID, then every table
 * row is turned into a KizItem and appended to the KizOrigin collection of the matching item. Rows
 * with no matching item are dropped, and null input is ignored.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Movement.Server
{
    /// <summary>
    /// Раскладка КИЗ партии-источника (необязательный результат процедур загрузки перемещения)
    /// по строкам документа, по ID_DOCUMENT_ITEM.
    /// </summary>
    public static class KizOriginUtils
    {
        public static void AllocKizOrigin<T>(this Kz.IExtExpander ext, IEnumerable<T> items, DataTable table, IDataService dataService)
            where T : ISimpleKizEntity, IKizOrigin
        {
            // Either input being null means there is nothing to distribute, so the method returns
            // without touching any item.
            if (items == null || table == null)
                return;

            // If several items share an ID, only the first is kept. For items with IDs 5, 5 and 7
            // and KIZ rows for 5, 7 and 9, the first item 5 gets one KIZ, item 7 gets one, the
            // second item 5 gets none, and row 9 is dropped.
            var byId = items.GroupBy(x => x.ID_DOCUMENT_ITEM).ToDictionary(x => x.Key, x => x.First());
            foreach (KizItem kiz in new SqlLoaderEx<KizItem>().GetList(table))
            {
                T item;
                if (byId.TryGetValue(kiz.ID_DOCUMENT_ITEM, out item))
                    item.KizOrigin.Add(kiz);
            }
        }
    }
}
