using System;
using System.Collections.Generic;
using System.Threading;

namespace ralraRex.Kiz.Extensions.MarkingIntervals
{
    /// <summary>
    /// Ограничение частоты обращений к методам API ГИС "Маркировка": вызов метода ожидает, пока с
    /// предыдущего обращения к тому же методу не пройдет допустимый интервал.
    /// </summary>
    public static class Intervals
    {
        static readonly Dictionary<string, DateTime> LastCalls = new Dictionary<string, DateTime>();

        /// <summary>Получение кода аутентификации (/auth).</summary>
        public static void AuthCode() { Wait("AuthCode", 1000); }

        /// <summary>Получение ключа сессии (/token).</summary>
        public static void AuthToken() { Wait("AuthToken", 1000); }

        /// <summary>Сведения о текущем пользователе.</summary>
        public static void CurrentUser() { Wait("CurrentUser", 1000); }

        /// <summary>Отправка документа.</summary>
        public static void SendDocument() { Wait("SendDocument", 500); }

        /// <summary>Получение ссылки для отправки большого документа.</summary>
        public static void SendDocumentLarge() { Wait("SendDocumentLarge", 500); }

        /// <summary>Завершение отправки большого документа.</summary>
        public static void SendDocumentFinished() { Wait("SendDocumentFinished", 500); }

        /// <summary>Максимальный размер документа.</summary>
        public static void DocumentSize() { Wait("DocumentSize", 1000); }

        /// <summary>Документы по идентификатору запроса.</summary>
        public static void RequestDocuments() { Wait("RequestDocuments", 500); }

        /// <summary>Сведения о документе.</summary>
        public static void DocumentInfo() { Wait("DocumentInfo", 500); }

        /// <summary>Загрузка документа по идентификатору.</summary>
        public static void DocumentId() { Wait("DocumentId", 500); }

        /// <summary>Загрузка квитанции по идентификатору документа.</summary>
        public static void TicketDocumentId() { Wait("TicketDocumentId", 500); }

        /// <summary>Список входящих документов.</summary>
        public static void IncomeDocuments() { Wait("IncomeDocuments", 1000); }

        /// <summary>Реестр SGTIN.</summary>
        public static void KizLoad() { Wait("KizLoad", 500); }

        /// <summary>Реестр SGTIN при перемещении.</summary>
        public static void MovingKizLoad() { Wait("MovingKizLoad", 500); }

        /// <summary>
        /// Дождаться, чтобы с предыдущего обращения к методу <paramref name="key"/> прошло не менее
        /// <paramref name="milliseconds"/> миллисекунд, и отметить новое обращение.
        /// </summary>
        public static void Wait(string key, int milliseconds)
        {
            TimeSpan delay;
            lock (LastCalls)
            {
                var now = DateTime.UtcNow;
                DateTime last;
                var next = LastCalls.TryGetValue(key, out last) ? last.AddMilliseconds(milliseconds) : now;
                if (next < now)
                    next = now;
                LastCalls[key] = next;
                delay = next - now;
            }

            if (delay > TimeSpan.Zero)
                Thread.Sleep(delay);
        }
    }
}
