/*
 * Models one document item for assembly, built by Dapper through its constructor from one result
 * row. The constructor parses comma-separated barcodes and semicolon-separated KIZ entries into
 * collections. The quantity can be changed later with the sum recalculated, and Clone gives a copy
 * with its own KizLots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Assembler.Interfaces.Models;

namespace ralraRex.Assembler.Data.Models
{
    class AssemblyDocumentItem : IAssemblyDocumentItem, ICloneable
    {
        public Guid    IdDocItem  { get; private set; }
        public Guid    IdLot      { get; private set; }
        public string  Name       { get; private set; }
        public string  Producer   { get; private set; }
        public string  Series     { get; private set; }
        public string  Unit       { get; private set; }
        public int     Quantity   { get; private set; }
        public decimal Price      { get; private set; }
        public decimal Sum        { get; private set; }
        public List<string> Barcodes { get; private set; }
        public Dictionary<Guid, string> KizLots { get; set; }
        public bool NeedKiz { get; set; }
        public bool IsKizLot { get; private set; }
        public bool Controlled { get; private set; }

        public AssemblyDocumentItem(Guid idDocItem, Guid idLot, string name, string producer, string series, string unit, int quantity, decimal price, decimal sum, string barcodes, string kizLots, bool needKiz, bool isKizLot, bool controlled)
        {
            IdDocItem  = idDocItem;
            IdLot      = idLot;
            Name       = name;
            Producer   = producer;
            Series     = series;
            Unit       = unit;
            Quantity   = quantity;
            Price      = price;
            Sum        = sum;

            // Null or empty text gives an empty list, and empty entries such as the middle one in
            // "a,,b" are dropped.
            Barcodes = string.IsNullOrEmpty(barcodes)
                ? new List<string>()
                : barcodes.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            // Each ';'-separated entry has the form "guid,text", so two such entries give two
            // keys. A repeated guid makes ToDictionary throw, and a malformed guid makes
            // Guid.Parse throw.
            KizLots = string.IsNullOrEmpty(kizLots)
                ? new Dictionary<Guid, string>()
                : kizLots.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(KizMap).ToDictionary(a => a.Key, a => a.Value);

            NeedKiz = needKiz;
            IsKizLot = isKizLot;
            Controlled = controlled;
        }

        private KeyValuePair<Guid, string> KizMap(string text)
        {
            // An entry without a second part makes t[1] throw IndexOutOfRangeException; parts
            // after the second are ignored.
            string[] t = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var idKiz = Guid.Parse(t[0]);
            return new KeyValuePair<Guid, string>(idKiz, t[1]);
        }

        public void ChangeQuantityAndRecalc(int quantity)
        {
            // Zero or negative quantities are rejected, so Sum is never recomputed from them.
            if (quantity < 1)
            {
                throw new ArgumentOutOfRangeException("quantity");
            }

            Quantity = quantity;
            // Sum follows Price, for example Price 12.50 and quantity 3 give 37.50.
            Sum = Price * quantity;
        }

        /// <summary>
        /// Выполняет клонирование объекта.
        /// Если в свойствах объекта содержатся ссылочные типы данных,
        /// то будет создана их копия.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies all fields shallowly and only KizLots is rebuilt below, so
            // the Barcodes list is the same instance in the clone and in the original.
            var item = (IAssemblyDocumentItem) MemberwiseClone();
            //копируем ссылочные типы
            item.KizLots = KizLots.ToDictionary(a => a.Key, a => a.Value);
            return item;
        }
    }
}
