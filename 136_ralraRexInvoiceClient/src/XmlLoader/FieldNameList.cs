/*
 * Keeps an ordered list of field names without duplicates: Add skips a name the list already
 * holds, using the list's string equality, and Clone builds a new list by adding each name again
 * in the same order.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.XmlLoader
{
    /// <summary>
    /// Список имён полей
    /// </summary>
    public class FieldNameList : List<string>, ICloneable
    {
        /// <summary>
        /// Добавление
        /// </summary>
        /// <param name="item"></param>
        public new void Add(string item)
        {
            // Add hides List.Add rather than overriding it, so the duplicate check runs only when
            // the call goes through a FieldNameList reference. AddRange and Insert do not check.
            if (!Contains(item))
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// Клонирование
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            FieldNameList clone = new FieldNameList();
            foreach (string item in this)
            {
                clone.Add(item);
            }
            return clone;
        }
    }
}
