/*
 * Defines the invoice field schema as a tree of raw fields and provides static helpers that walk
 * it. Invoice builds the tree: each block wraps exactly one collection, and each collection holds
 * leaf fields and nested blocks. The other methods take that tree, or any field array, and search
 * or flatten it depth-first, descending through a block's Collection and a collection's Fields.
 * The container type checks only match objects built with the same T, B and C, so callers must
 * pass the same type arguments the tree was built with.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    // Сведения о накладной
    public class RawInvoice
    {
        // Поля документа     
        public static RawFieldBlock<T, B, C> Invoice<T, B, C>()
            where T : IField, new() 
            where B : IBlockField, new()
            where C : ICollectionField, new()
        {
            // Builds a new tree on every call with four levels of nesting. DOC/INVOICE holds the
            // document header. ITEMS/ITEM holds one line item. SERIES/SERIA holds one batch.
            // CERTIFICATES/CERTIFICATE holds one certificate. All 39 field names in it are
            // distinct, so the name lookups below find at most one match. Child order inside each
            // collection fixes the COLLECTION_FIELDn numbering used when serializing.
            return new RawFieldBlock<T, B, C>("DOC", "Документы",
                new RawFieldCollection<T, C>("INVOICE", "Приходная накладная",
                    // Общая информация о документе
                    new RawFieldString<T>("DOC_NUMBER", "Номер документа"),
                    new RawFieldDate<T>("DOC_DATE", "Дата документа"),
                    new RawFieldNumber<T>("DOC_SUM", "Сумма по документу"),
                    new RawFieldNumber<T>("DOC_SUM_VAT", "Сумма по документу c НДС"),
                    new RawFieldNumber<T>("DOC_VAT_SUM", "Сумма НДС по документу"),
                    // Информация о плательщике и получателе
                    new RawFieldNumber<T>("PAYER_CODE", "Код плательщика"),
                    new RawFieldString<T>("PAYER_NAME", "Плательщик"),
                    new RawFieldNumber<T>("RECIPIENT_CODE", "Код получаетеля"),
                    new RawFieldString<T>("RECIPIENT_NAME", "Получатель"),
                    new RawFieldNumber<T>("SUPPLER_CODE", "Код поставщика"),
                    new RawFieldString<T>("SUPPLER_NAME", "Поставщик"),
                    // Перечень товаров
                    new RawFieldBlock<T, B, C>("ITEMS", "Позиции",
                        new RawFieldCollection<T, C>("ITEM", "Позиция",
                            // Общая информация о товаре
                            new RawFieldString<T>("GOODS_CODE", "Код товара"),
                            new RawFieldString<T>("GOODS_NAME", "Товар"),
                            new RawFieldString<T>("PRODUCER", "Производитель"),
                            new RawFieldString<T>("COUNTRY", "Страна"),
                        	// Объем
                            new RawFieldNumber<T>("QUANTITY", "Количество"),
                            // Цены
                            new RawFieldNumber<T>("PRODUCER_PRICE", "Цена производителя"),
                            new RawFieldNumber<T>("SUPPLIER_PRICE", "Цена поставщика"),
                            new RawFieldNumber<T>("SUPPLIER_PRICE_VAT", "Цена поставщика c НДС"),
                            // Синтетика
                            new RawFieldNumber<T>("SUPPLIER_VAT", "НДС поставщика"),
                            new RawFieldNumber<T>("SUPPLIER_SUM", "Сумма поставщика"),
                            new RawFieldNumber<T>("SUPPLIER_SUM_VAT", "Сумма поставщика с НДС"),
                            new RawFieldNumber<T>("SUPPLIER_VAT_SUM", "Сумма НДС поставщика"),
                            // Дополнительные сведения
                            new RawFieldString<T>("BARCODE", "Штрих код"),
                            new RawFieldString<T>("CD_NUMBER", "Номер ГТД"),
                            // Доп. свойства
                            new RawFieldBlock<T, B, C>("SERIES", "Серии",
                                new RawFieldCollection<T, C>("SERIA", "Серия",
                                    new RawFieldString<T>("SERIA_NUMBER", "Номер"),
                                    new RawFieldDate<T>("BEST_BEFORE", "Срок годности"),
                                    new RawFieldBlock<T, B, C>("CERTIFICATES", "Сертификаты",
                                        new RawFieldCollection<T, C>("CERTIFICATE", "Сертификат",
                                            new RawFieldString<T>("CERT_NUMBER", "Номер"),
                                            new RawFieldString<T>("CERT_ORGAN", "Орган выдачи"),
                                            new RawFieldDate<T>("CERT_DATE", "Дата выдачи"),
                                            new RawFieldDate<T>("CERT_END_DATE", "Дата окончания действия")
                                        )
                                    )
                                )
                            )
                        )
                    )
                )
            );
        }

        // Построить путь к полю
        public static RawField<T>[] GetFieldPath<T, B, C>(string name, params RawField<T>[] fields)
            where T : IField, new()
            where B : IBlockField, new()
            where C : ICollectionField, new()
        {
            // Returns the chain from the top-level field down to the match, both ends included, or
            // null if no match is found. For example, searching Invoice() for CERT_NUMBER gives
            // nine fields: DOC, INVOICE, ITEMS, ITEM, SERIES, SERIA, CERTIFICATES, CERTIFICATE,
            // CERT_NUMBER.
            List<RawField<T>> queue = new List<RawField<T>>();

            foreach (RawField<T> field in fields)
            {
                // The name is tested before descending, so a container whose own name matches is
                // returned without searching inside it.
                if (field.Name == name)
                {
                    queue.Add(field);
                    return queue.ToArray();
                }

                if (field is RawFieldCollection<T, C>)
                {
                    // A child path is only non-null on success, so the current field is prepended
                    // only when the match lies below it.
                    RawField<T>[] cq = GetFieldPath<T, B, C>(name, ((RawFieldCollection<T, C>)field).Fields);
                    if (cq != null)
                    {
                        queue.Add(field);
                        queue.AddRange(cq);
                        return queue.ToArray();
                    }
                }

                if (field is RawFieldBlock<T, B, C>)
                {
                    // A block has a single Collection, passed as a one-element params array, so
                    // the recursion first checks the collection's own name and then its Fields.
                    RawField<T>[] cq = GetFieldPath<T, B, C>(name, ((RawFieldBlock<T, B, C>)field).Collection);
                    if (cq != null)
                    {
                        queue.Add(field);
                        queue.AddRange(cq);
                        return queue.ToArray();
                    }
                }
            }

            // Null, not an empty array, signals "not found", and callers above rely on that to
            // skip a branch. An empty input also yields null.
            return null;
        }

        // Получить дочерние поля
        public static RawField<T>[] GetChildren<T, B, C>(RawField<T> root)
            where T : IField, new()
            where B : IBlockField, new()
            where C : ICollectionField, new()
        {
            // Returns one level only. A collection gives its Fields, a block gives a one-element
            // array with its Collection, and any other field gives an empty array.
            List<RawField<T>> queue = new List<RawField<T>>();

            if (root is RawFieldCollection<T, C>)
            {
                queue.AddRange(((RawFieldCollection<T, C>)root).Fields);
            }
            else if (root is RawFieldBlock<T, B, C>)
            {
                queue.Add(((RawFieldBlock<T, B, C>)root).Collection);
            }

            return queue.ToArray();
        }

        public static bool HasChildren<T, B, C>(RawField<T> root)
            where T : IField, new()
            where B : IBlockField, new()
            where C : ICollectionField, new()
        {
            // True for every container, even a collection with zero fields, for which GetChildren
            // returns an empty array.
            return root is RawFieldCollection<T, C> || root is RawFieldBlock<T, B, C>;
        }

        // Получить все поля
        public static RawField<T>[] GetFields<T, B, C>(params RawField<T>[] fields)
            where T : IField, new()
            where B : IBlockField, new()
            where C : ICollectionField, new()
        {
            // Flattens in pre-order: each container comes before its descendants, and siblings
            // keep their declared order. GetFields(Invoice()) returns all 39 fields, starting DOC,
            // INVOICE, DOC_NUMBER.
            List<RawField<T>> queue = new List<RawField<T>>();

            foreach (RawField<T> field in fields)
            {
                queue.Add(field);
                // A field is either a block or a collection, never both, so at most one of the two
                // branches runs.
                if (field is RawFieldBlock<T, B, C>)
                {
                    queue.AddRange(GetFields<T, B, C>(((RawFieldBlock<T, B, C>)field).Collection));
                }

                if (field is RawFieldCollection<T, C>)
                {
                    queue.AddRange(GetFields<T, B, C>(((RawFieldCollection<T, C>)field).Fields));
                }
            }

            return queue.ToArray();
        }

        public static RawField<T>[] GetFieldsByType<T, B, C>(Type type, params RawField<T>[] fields)
            where T : IField, new()
            where B : IBlockField, new()
            where C : ICollectionField, new()
        {
            List<RawField<T>> queue = new List<RawField<T>>();

            foreach (RawField<T> field in fields)
            {
                // Compares exact runtime types, so subclasses do not match, and a closed generic
                // type such as RawFieldDate<T> must be passed. For Invoice() with that type the
                // result is DOC_DATE, BEST_BEFORE, CERT_DATE and CERT_END_DATE.
                if (field.GetType() == type)
                {
                    queue.Add(field);
                }
                // Containers are searched whether or not they matched themselves, so matches at
                // every depth are collected.
                if (field is RawFieldBlock<T, B, C>)
                {
                    queue.AddRange(GetFieldsByType<T, B, C>(type, ((RawFieldBlock<T, B, C>)field).Collection));
                }
                if (field is RawFieldCollection<T, C>)
                {
                    queue.AddRange(GetFieldsByType<T, B, C>(type, ((RawFieldCollection<T, C>)field).Fields));
                }
            }

            return queue.ToArray();
        }

        public static RawField<T> GetFieldByName<T, B, C>(string name, params RawField<T>[] fields)
            where T : IField, new()
            where B : IBlockField, new()
            where C : ICollectionField, new()
        {
            // Same depth-first order as GetFieldPath, but returns only the matched field.
            // String.Equals here is ordinal and case-sensitive.
            foreach (RawField<T> field in fields)
            {
                if (String.Equals(field.Name, name)) return field;

                if (field is RawFieldCollection<T, C>)
                {
                    RawField<T> recColl = GetFieldByName<T, B, C>(name, ((RawFieldCollection<T, C>)field).Fields);
                    if (recColl != null) return recColl;
                }

                if (field is RawFieldBlock<T, B, C>)
                {
                    RawField<T> recBlock = GetFieldByName<T, B, C>(name, ((RawFieldBlock<T, B, C>)field).Collection);
                    if (recBlock != null) return recBlock;
                }
            }

            // Null when nothing matches, including when the input array is empty.
            return null;
        }
    }
}
