using System;
using System.Collections.Generic;

namespace ralraRex.Assembler.Interfaces.Models
{
    /// <summary>
    /// Строка собираемого документа: партия, количество, штрихкоды и коды маркировки по партиям.
    /// </summary>
    public interface IAssemblyDocumentItem : ICloneable
    {
        Guid IdDocItem { get; }
        Guid IdLot { get; }
        string Name { get; }
        string Producer { get; }
        string Series { get; }
        string Unit { get; }
        int Quantity { get; }
        decimal Price { get; }
        decimal Sum { get; }
        List<string> Barcodes { get; }
        Dictionary<Guid, string> KizLots { get; set; }
        bool NeedKiz { get; set; }
        bool IsKizLot { get; }
        bool Controlled { get; }
        void ChangeQuantityAndRecalc(int quantity);
    }
}
