using System;
using System.Collections.Generic;

namespace ralraRex.EDM.Data.Interfaces
{
    /// <summary>
    ///     Чтение документов одного типа по Id и за период
    /// </summary>
    public interface IDocumentDataManager<T>
    {
        T GetById(Guid id);
        List<T> GetByDate(DateTime startDate, DateTime endDate);
    }
}
