/*
 * Holds a replicated marketing product photo: raw file bytes keyed by a global Guid, with an
 * optional int product link. Unlike its neighbours it provides no temp-table script.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Таблица [GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO] со стороны программного модуля (здесь только логика)
    /// </summary>
    public class GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO : IBaseRepl2Entity
    {
        public Guid ID_GOODS_ES_GLOBAL { get; set; }

        public byte[] FILE_DATA { get; set; }

        public Nullable<int> ID_PRODUCT { get; set; }
    }
}
