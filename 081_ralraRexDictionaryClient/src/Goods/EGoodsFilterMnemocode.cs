using System;
using System.Collections.Generic;

using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Flags enum, so filters combine by OR; Name plus Barcode is 1 | 4 = 5. Each new member needs
    /// its own unused bit, and 32 and 16384 are not used.
    /// </summary>
    [Flags]
    public enum EGoodsFilterMnemocode
    {
        /// <summary>
        /// Пустой
        /// </summary>
        Empty = 0,

        /// <summary>
        /// Наименование
        /// </summary>
        Name = 1,

        /// <summary>
        /// Мнемокод
        /// </summary>
        Mnemocode = 2,

        /// <summary>
        /// ШК
        /// </summary>
        Barcode = 4,

        /// <summary>
        /// Производитель
        /// </summary>
        Producer = 8,

        /// <summary>
        /// Торговая марка
        /// </summary>
        TradeMark = 16,

        /// <summary>
        /// Код
        /// </summary>
        Code = 64,

        /// <summary>
        /// Показывать удаленные
        /// </summary>
        ShowDelete = 128,

        /// <summary>
        /// Группа товара (список)
        /// </summary>
        GoodsKind = 256,

        /// <summary>
        /// Действующее вещество
        /// </summary>
        Substance = 512,

        /// <summary>
        /// Является ли признак ЖНВЛС.
        /// </summary>
        ZNVLS = 1024,

        /// <summary>
        /// Является ли признак "Онкология" 
        /// </summary>
        OA = 2048,

        /// <summary>
        /// Является ли признак "ПККН" 
        /// </summary>
        PKKN = 4096,

        /// <summary>
        /// Регистр цен
        /// </summary>
        RegisterPriceString = 8192,

        /// <summary>
        /// Все найденное по совпадению буквы во всех мнемокодах
        /// </summary>
        AllRows = 32768,

        /// <summary>
        /// Является ли признак "МИБП"
        /// </summary>
        MIBP = 65536,
    }
}
