/*
 * Holds one goods-collapse row that pairs a pharmacy good with a unified reference book record,
 * along with the registry attributes shown in a grid and one update flag per attribute. FromReader
 * fills rows from procedure result records. CompareTo orders them so rows with the same key pair
 * sit next to each other, and rows that repeat a pair are attached to the first one with AddItem.
 * ToXml writes each row back as its keys plus its flags, and Clone or Copy move values between
 * rows. The static ValueProperties list, built once by reflection, decides which properties take
 * part in reading, flag writing and copying.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.UnifiedReferenceBook.BusinessObjects
{
    /// <summary>
    /// Строка свертки: товар аптеки (ID_GOODS_GLOBAL) и запись единого справочника (GUID_ES) с
    /// атрибутами реестра (EsAttributes). У каждого атрибута есть флаг CHECK_&lt;имя&gt;
    /// (0 - не обновлять, 1 - ошибочная отметка, 2 - обновлять из справочника). Строки с той же
    /// парой ключей лежат в Items корневой строки; Binds и Unifies - связки и объединения строки.
    /// </summary>
    public class ES_COLLAPSE_GOODS_NEW : ICheckState, IComparable
    {
        /// <summary>
        /// The lists are created once and exposed only through getters, so callers fill them in
        /// place. Clone and Copy never touch them.
        /// </summary>
        private readonly List<ES_COLLAPSE_GOODS_NEW> _items = new List<ES_COLLAPSE_GOODS_NEW>();
        private readonly List<ES_COLLAPSE_GOODS_NEW> _binds = new List<ES_COLLAPSE_GOODS_NEW>();
        private readonly List<ES_COLLAPSE_GOODS_NEW> _unifies = new List<ES_COLLAPSE_GOODS_NEW>();
        /// <summary>
        /// Starts true for every new row, clones included. Only AddItem on another row clears it,
        /// and nothing sets it back.
        /// </summary>
        private bool _isRoot = true;

        #region Ключи и состояние

        /// <summary>
        /// GUID_ES and ID_GOODS_GLOBAL form the pair that CompareTo orders by and that ToXml writes
        /// ahead of the flags.
        /// </summary>
        [Browsable(false)]
        public Guid GUID_ES { get; set; }

        [Browsable(false)]
        public Guid ID_GOODS_GLOBAL { get; set; }

        /// <summary>
        /// STATE and Checked are writable simple properties. Like the attributes, they are read
        /// from a column of the same name when one exists and are carried over by Copy.
        /// </summary>
        [Browsable(true), DisplayName(" "), DisplayIndex(0)]
        public string STATE { get; set; }

        [Browsable(false)]
        public bool Checked { get; set; }

        #endregion

        #region Атрибуты реестра

        [Browsable(true), DisplayName("Наименование"), DisplayIndex(1)]
        public string GOODS_NAME { get; set; }

        [Browsable(true), DisplayName("Производитель"), DisplayIndex(2)]
        public string PRODUCER { get; set; }

        [Browsable(true), DisplayName("Страна"), DisplayIndex(3)]
        public string COUNTRY { get; set; }

        [Browsable(true), DisplayName("ОА"), DisplayIndex(4)]
        public string OA { get; set; }

        [Browsable(true), DisplayName("Код товара"), DisplayIndex(5)]
        public string GOODS_CODE { get; set; }

        [Browsable(true), DisplayName("Описание"), DisplayIndex(6)]
        public string DESCRIBE { get; set; }

        [Browsable(true), DisplayName("Реестр. цена"), DisplayIndex(7)]
        public decimal REESTR_PRICE { get; set; }

        [Browsable(true), DisplayName("Дата рег. ЛС"), DisplayIndex(8)]
        public DateTime DATE_REGISTER { get; set; }

        [Browsable(true), DisplayName("ЖНВЛП"), DisplayIndex(9)]
        public bool JVNLS { get; set; }

        [Browsable(true), DisplayName("ПКУ"), DisplayIndex(10)]
        public bool PKKN { get; set; }

        [Browsable(true), DisplayName("НДС"), DisplayIndex(11)]
        public string NDS { get; set; }

        [Browsable(true), DisplayName("Действ. в-во"), DisplayIndex(12)]
        public string SUBSTANCE { get; set; }

        [Browsable(true), DisplayName("Лек. форма"), DisplayIndex(13)]
        public string CUREFORM { get; set; }

        [Browsable(true), DisplayName("Штрих-код"), DisplayIndex(14)]
        public string BARCODE { get; set; }

        [Browsable(true), DisplayName("АТХ"), DisplayIndex(15)]
        public string ATX { get; set; }

        [Browsable(true), DisplayName("Группа"), DisplayIndex(16)]
        public string GOODS_GROUP { get; set; }

        [Browsable(true), DisplayName("МИБП"), DisplayIndex(17)]
        public bool IMMUNOBIOLOGICAL { get; set; }

        [Browsable(true), DisplayName("Фасовка"), DisplayIndex(18)]
        public string NFV { get; set; }

        [Browsable(true), DisplayName("Дата рег. цены"), DisplayIndex(19)]
        public DateTime DATE_REGISTER_PRICE { get; set; }

        [Browsable(true), DisplayName("Комментарий"), DisplayIndex(20)]
        public string COMMENT { get; set; }

        #endregion

        #region Отметки обновления атрибутов

        /// <summary>
        /// The flags are bytes, so FromReader converts an integer column through
        /// Convert.ChangeType, which throws OverflowException for values outside 0-255. ToXml
        /// writes them as decimal text, so 2 becomes "2".
        /// </summary>
        [Browsable(false)] public byte CHECK_GOODS_NAME { get; set; }
        [Browsable(false)] public byte CHECK_PRODUCER { get; set; }
        [Browsable(false)] public byte CHECK_COUNTRY { get; set; }
        [Browsable(false)] public byte CHECK_OA { get; set; }
        [Browsable(false)] public byte CHECK_GOODS_CODE { get; set; }
        [Browsable(false)] public byte CHECK_DESCRIBE { get; set; }
        [Browsable(false)] public byte CHECK_REESTR_PRICE { get; set; }
        [Browsable(false)] public byte CHECK_DATE_REGISTER { get; set; }
        [Browsable(false)] public byte CHECK_JVNLS { get; set; }
        [Browsable(false)] public byte CHECK_PKKN { get; set; }
        [Browsable(false)] public byte CHECK_NDS { get; set; }
        [Browsable(false)] public byte CHECK_SUBSTANCE { get; set; }
        [Browsable(false)] public byte CHECK_CUREFORM { get; set; }
        [Browsable(false)] public byte CHECK_BARCODE { get; set; }
        [Browsable(false)] public byte CHECK_ATX { get; set; }
        [Browsable(false)] public byte CHECK_GOODS_GROUP { get; set; }
        [Browsable(false)] public byte CHECK_IMMUNOBIOLOGICAL { get; set; }
        [Browsable(false)] public byte CHECK_NFV { get; set; }
        [Browsable(false)] public byte CHECK_DATE_REGISTER_PRICE { get; set; }

        #endregion

        #region Группировка

        /// <summary>
        /// Строки с той же парой GUID_ES / ID_GOODS_GLOBAL, присоединенные к корневой.
        /// </summary>
        [Browsable(false)]
        public List<ES_COLLAPSE_GOODS_NEW> Items
        {
            get { return _items; }
        }

        [Browsable(false)]
        public List<ES_COLLAPSE_GOODS_NEW> Binds
        {
            get { return _binds; }
        }

        [Browsable(false)]
        public List<ES_COLLAPSE_GOODS_NEW> Unifies
        {
            get { return _unifies; }
        }

        /// <summary>
        /// Ложно, когда строка присоединена к другой (AddItem).
        /// </summary>
        [Browsable(false)]
        public bool IsRoot
        {
            get { return _isRoot; }
        }

        public void AddItem(ES_COLLAPSE_GOODS_NEW item)
        {
            // Clearing the flag on the child is its only mark of being attached. The item is not
            // checked for duplicates, so adding it twice lists it twice.
            item._isRoot = false;
            _items.Add(item);
        }

        /// <summary>
        /// Порядок: GUID_ES, затем ID_GOODS_GLOBAL (строки одной пары стоят рядом).
        /// </summary>
        public int CompareTo(object obj)
        {
            // A null argument or one that is not a row gives 1, which places this row after it.
            var other = obj as ES_COLLAPSE_GOODS_NEW;
            if (other == null)
                return 1;
            // For example, with equal GUID_ES values the result is decided by ID_GOODS_GLOBAL
            // alone, and two rows with the same pair compare as 0.
            int result = GUID_ES.CompareTo(other.GUID_ES);
            return result != 0 ? result : ID_GOODS_GLOBAL.CompareTo(other.ID_GOODS_GLOBAL);
        }

        #endregion

        #region Чтение, запись, копирование

        /// <summary>
        /// Свойства простых типов (атрибуты, ключи, отметки), которые читаются из строк процедур и
        /// переносятся копированием.
        /// </summary>
        private static readonly PropertyInfo[] ValueProperties = Array.FindAll(
            typeof(ES_COLLAPSE_GOODS_NEW).GetProperties(BindingFlags.Instance | BindingFlags.Public),
            p => p.CanWrite && (p.PropertyType.IsPrimitive || p.PropertyType == typeof(string) || p.PropertyType == typeof(Guid)
                                || p.PropertyType == typeof(decimal) || p.PropertyType == typeof(DateTime)));

        /// <summary>
        /// Заполняет свойства из колонок текущей строки с теми же именами; колонки без свойства и
        /// свойства без колонки пропускаются, DBNull оставляет значение по умолчанию.
        /// </summary>
        public void FromReader(IDataRecord reader, Dictionary<string, int> fields)
        {
            // The loop covers only ValueProperties, so the list properties and the read-only
            // IsRoot are never read from a record.
            foreach (PropertyInfo property in ValueProperties)
            {
                int index;
                // fields maps column names to ordinals, and whether names match regardless of case
                // depends on the comparer the caller gave the dictionary. A missing or DBNull
                // column leaves whatever value the property already holds, so calling this on a
                // filled row keeps the old values there.
                if (!fields.TryGetValue(property.Name, out index) || reader.IsDBNull(index))
                    continue;
                object value = reader.GetValue(index);
                Type type = property.PropertyType;
                // Guid and bool go through the Utils helpers. Every other type goes through
                // Convert.ChangeType, including a string property fed a non-string column; for
                // example, a double column holding 12.5 becomes the decimal 12.5 in REESTR_PRICE.
                if (type == typeof(Guid))
                    value = Utils.GetGuid(value);
                else if (type == typeof(bool))
                    value = Utils.GetBool(value);
                else if (type != typeof(string) || !(value is string))
                    value = Convert.ChangeType(value, type);
                property.SetValue(this, value, null);
            }
        }

        /// <summary>
        /// Строка для USP_ES_COLLAPSE_GOODS: ключи и отметки обновления атрибутов.
        /// </summary>
        public void ToXml(XmlNode row)
        {
            // The keys are written separately because they don't start with CHECK_, so the loop
            // below skips them.
            Utils.AddNode(row, "ID_GOODS_GLOBAL", ID_GOODS_GLOBAL.ToString());
            Utils.AddNode(row, "GUID_ES", GUID_ES.ToString());
            foreach (PropertyInfo property in ValueProperties)
            {
                // The flag nodes follow the order of ValueProperties as reflection returned it.
                if (property.Name.StartsWith("CHECK_"))
                    Utils.AddNode(row, property.Name, property.GetValue(this, null).ToString());
            }
        }

        /// <summary>
        /// Копия значений строки (без присоединенных строк, связок и объединений).
        /// </summary>
        public ES_COLLAPSE_GOODS_NEW Clone()
        {
            // The new row has empty lists and IsRoot true from its field initializers, because
            // neither is among the copied properties.
            var clone = new ES_COLLAPSE_GOODS_NEW();
            clone.Copy(this);
            return clone;
        }

        /// <summary>
        /// Переносит в эту строку значения другой.
        /// </summary>
        public void Copy(ES_COLLAPSE_GOODS_NEW source)
        {
            // Overwrites every simple property, including the keys, STATE and Checked. All copied
            // types are value types or immutable strings, so afterwards the two rows share no
            // mutable state.
            foreach (PropertyInfo property in ValueProperties)
                property.SetValue(this, property.GetValue(source, null), null);
        }

        #endregion
    }
}
