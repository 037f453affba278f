/*
 * Returns the enumeration values for a group and caches the lists fetched from EnumerationValue_BL
 * in a Hashtable keyed by the group's name.
 */
using System.Collections;

using ralraRex.Server.Core;

namespace ralraRex.Client.Core
{
    public class EnumerationValues
    {
        static ralraRex.Common.Cache cache = new ralraRex.Common.Cache();  

        public static ArrayList GetValues(ralraRex.BusinessObjects.EEnumerationGroup group)
        {
            string key = group.ToString();

            Hashtable values = cache.GetObject() as Hashtable;

            // On a miss the list is loaded, and a new table holding only this group's entry is
            // passed to the cache.
            if (values == null || values[key] == null)
            {
                EnumerationValue_BL enumerationValueBL = (EnumerationValue_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(EnumerationValue_BL));
                ArrayList arr = enumerationValueBL.List(group);

                values = new Hashtable();

                values[key] = arr;

                cache.AddObject(values);
            }
            return values[key] as ArrayList;
        }
    }
}
