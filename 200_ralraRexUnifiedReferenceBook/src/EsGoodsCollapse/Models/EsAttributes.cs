using System;
using System.ComponentModel;
using ralraRex.UnifiedReferenceBook.Annotations;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
    /// <summary>
    /// атрибуты реестра
    /// </summary>
    [Flags]
    public enum EsAttributes
    {
        /// <summary>
        /// наименование 
        /// </summary>
        [Description("Наименование"), DisplayIndex(0)]
        GoodsName = 2,
        /// <summary>
        /// производитель
        /// </summary>
        [Description("Производитель"), DisplayIndex(1)]
        Producer = 4,
        /// <summary>
        /// cтрана
        /// </summary>
        [Description("Страна"), DisplayIndex(2)]
        Country = 8,
        /// <summary>
        /// ОА
        /// </summary>
        [Description("ОА"), DisplayIndex(3)]
        Oa = 16,
        /// <summary>
        /// код товара
        /// </summary>
        [Description("Код товара"), DisplayIndex(4)]
        GoodsCode = 32,
        /// <summary>
        /// описание
        /// </summary>
        [Description("Описание"), DisplayIndex(5)]
        Describe = 64,
        /// <summary>
        /// реестровая цена
        /// </summary>
        [Description("Реестр. цена"), DisplayIndex(6)]
        ReestrPrice = 128,
        /// <summary>
        /// дата регистрации ЛС
        /// </summary>
        [Description("Дата рег. ЛС"), DisplayIndex(7)]
        DateRegister = 256,
        /// <summary>
        /// признак ЖНВЛП
        /// </summary>
        [Description("ЖНВЛП"), DisplayIndex(8)]
        Jvnls = 512,
        /// <summary>
        /// признак ПКУ
        /// </summary>
        [Description("ПКУ"), DisplayIndex(9)]
        Pkkn = 1024,
        /// <summary>
        /// код ставки НДС
        /// </summary>
        [Description("НДС"), DisplayIndex(10)]
        Nds = 2048,
        /// <summary>
        /// действующее вещество
        /// </summary>
        [Description("Действ. в-во"), DisplayIndex(11)]
        Substance = 4096,
        /// <summary>
        /// лекарственная форма
        /// </summary>
        [Description("Лек. форма"), DisplayIndex(12)]
        Cureform = 8192,
        /// <summary>
        /// штрих-код товара
        /// </summary>
        [Description("Штрих-код"), DisplayIndex(13)]
        Barcode = 16384,
        /// <summary>
        /// код ATX 
        /// </summary>
        [Description("АТХ"), DisplayIndex(14)]
        Atx = 32768,
        /// <summary>
        /// признак группового товара
        /// </summary>
        [Description("Группа"), DisplayIndex(15)]
        GoodsGroup = 65536,
        /// <summary>
        /// признак МИБП
        /// </summary>
        [Description("МИБП"), DisplayIndex(16)]
        Immunobiological = 131072,
        /// <summary>
        /// фасовка
        /// </summary>
        [Description("Фасовка"), DisplayIndex(17)]
        Nfv = 262144,
        /// <summary>
        /// дата регистрации цены
        /// </summary>
        [Description("Дата рег. цены"), DisplayIndex(18)]
        DateRegisterPrice = 524288
    }
}
