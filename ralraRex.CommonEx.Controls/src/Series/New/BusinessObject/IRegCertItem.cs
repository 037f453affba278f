using System;

namespace ralraRex.CommonEx.Series.New.BusinessObject
{
    /// <summary>
    /// Строка документа с регистрационным удостоверением товара.
    /// </summary>
    public interface IRegCertItem
    {
        Guid IdRegCertGlobal { get; set; }

        string Name { get; set; }

        DateTime Date { get; set; }

        string Organ { get; set; }
    }
}
