using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Кеш входящих документов ГИС "Маркировка".
    /// </summary>
    public interface IDocumentCache
    {
        /// <summary>Метка времени последней загруженной записи.</summary>
        long Timestamp { get; set; }

        int Count { get; }

        KizDocEx Get(Guid id);

        void Set(Guid id, KizDocEx document);

        /// <summary>Документы схемы <paramref name="actionId"/>.</summary>
        IEnumerable<KizDocEx> GetAll(int actionId);

        /// <summary>Документы схемы <paramref name="actionId"/>, содержащие хотя бы один из кодов <paramref name="items"/>.</summary>
        IEnumerable<KizDocEx> GetAll(IEnumerable<KizItem> items, int actionId);

        /// <summary>Загрузить новые документы из базы.</summary>
        void Load();
    }
}
