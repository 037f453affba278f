using System;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;

namespace ralraRex.CollapseDb.BusinessObjects
{
    /// <summary>
    /// Типы свертки БД
    /// </summary>
    [EnumDescription("Enum перечисленя определяющий типы организаций")]
    public enum ECollapseDbType
    { 

        /// <summary>
        /// Не определено
        /// </summary>
        [EnumValueDescription("Не определено", Value = 0x00000000)]
        Unknown = 0x00000000,

        /// <summary>
        /// Свертка БД
        /// </summary>
        [EnumValueDescription("Свертка БД", Value = 0x00000001)]
        NOT_SYNC = 0x00000001,

        /// <summary>
        /// Свертка БД и синхронизацией данных
        /// </summary>
        [EnumValueDescription("Свертка БД и синхронизацией данных", Value = 0x00000002)]
        SYNC = 0x00000002
    }

}
