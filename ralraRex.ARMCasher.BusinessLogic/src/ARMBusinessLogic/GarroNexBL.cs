using System;
using System.Linq;
using System.Data.Common;
using ralraRex.ARMCommon.Log;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Модуль GarroNex (ФД) на кассе: установлен ли он в БД аптеки, есть ли данные его
    /// маркетинговых акций, и признаки замены товара в позиции (GARRONEX_STATUS).
    /// </summary>
    public static class GarroNexBL
    {
        /// <summary>Признаки замены товара (битовые флаги поля GARRONEX_STATUS).</summary>
        [Flags]
        public enum ReplacementStatus
        {
            None = 0,
            /// <summary>Для товара найдена замена.</summary>
            Found = 1,
            /// <summary>Позиция — аналог, предложенный заменой.</summary>
            Analog = 2,
            /// <summary>Аналог выбран кассиром вместо исходного товара.</summary>
            ReplacementAnalog = 4,
            /// <summary>Товар, для которого предлагается замена.</summary>
            BadItem = 8,
            /// <summary>Исходный товар.</summary>
            Original = 16,
            /// <summary>Исходный товар заменён аналогом.</summary>
            OriginalReplaced = 32
        }

        /// <summary>В БД аптеки установлен модуль ФД (таблица PROD_UPDATE заполнена).</summary>
        public static bool IsGarroNexInstalled
        {
            get
            {
                return TableHasRows("PROD_UPDATE", "Ошибка при проверке наличия установленного модуля ФД");
            }
        }

        /// <summary>В БД аптеки есть маркетинговые акции ФД.</summary>
        public static bool HasGarroNexMarketingEventData
        {
            get
            {
                return TableHasRows("GARRONEX_MARKETING_EVENT", "Ошибка при проверке наличия маркетинговых акций ФД");
            }
        }

        private static bool TableHasRows(string table, string errorMessage)
        {
            try
            {
                // Имя таблицы — константа класса, не значение от пользователя.
                return ArmDb.Query<bool>(ServerType.Server, string.Format(
                    @"declare @result bit
set @result = 0
if object_id('dbo.{0}') is not null
begin
    if exists(select * from dbo.{0})
    begin
        set @result = 1
    end
end
select @result", table)).FirstOrDefault();
            }
            catch (DbException ex)
            {
                ARMLogger.ErrorException(errorMessage, ex);
                return false;
            }
        }
    }
}
