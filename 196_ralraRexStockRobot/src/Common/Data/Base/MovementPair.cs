using System;
using System.Collections.Generic;
using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Common.Data.Base
{
    /// <summary>
    /// Дополнительная информация о сопутствующем документе
    /// </summary>
    public class MovementPair
    {
        /// <summary>
        /// Идентификатор документа
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// То же самое, но null если не найдено
        /// </summary>
        public long? IdN
        {
            // Null whenever IsNotFound holds, so callers can pass this directly as an optional
            // database value.
            get
            {
                if (IsNotFound)
                    return null;
                return Id;
            }
        }

        /// <summary>
        /// Глобальный идентификатор документа
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// The id is also the status code: a positive id is a found document, and zero or a
        /// negative id is not found.
        /// </summary>
        public MovementPair(long idFrom, Guid guidFrom)
        {
            Id = idFrom;
            Guid = guidFrom;
        }

        /// <summary>
        /// Найдено что-либо
        /// </summary>
        public bool IsFound
        {
            // Zero counts as not found, as do the negative status codes.
            get { return Id > 0; }
        }

        /// <summary>
        /// Документ не найден, т.е. могла быть также явная ошибка
        /// </summary>
        public bool IsNotFound
        {
            get { return Id <= 0; }
        }

        /// <summary>
        /// Пара в виде структуры KeyValuePair
        /// </summary>
        public KeyValuePair<long, Guid> KvPair
        {
            get { return new KeyValuePair<long, Guid>(Id, Guid); }
        }

        /// <summary>
        /// Состояние команды на основании свойств документа
        /// </summary>
        public ICommandState State
        {
            get
            {
                // Only -1 and -2 block input. Any other value, including zero, reports that input
                // may proceed.
                switch (Id)
                {
                    case -1L:
                        return ICommandState.ArticleMayNotToBeInput;
                    case -2L:
                        return ICommandState.ArticleMayNotToBeInput;
                    default:
                        return ICommandState.ArticleMayBeInput;
                }
            }
        }

        /// <summary>
        /// Текст документа
        /// </summary>
        public string Text
        {
            get
            {
                // These texts follow the same codes as State. A new negative code needs a case in
                // both switches, or it falls through to the text for an opened session.
                switch (Id)
                {
                    case -1L:
                        return "Document not found. Input full document number.";
                    case -2L:
                        return "Movement not to Consis storage. Load denied.";
                    default:
                        return "Input session is opened.";
                }
            }
        }
    }

    public class MovementPairNotFound : MovementPair
    {
        /// <summary>
        /// -1 is the code that State and Text read as "document not found".
        /// </summary>
        public MovementPairNotFound(): base(-1L, Guid.Empty)
        {
        }
    }

    public class MovementPairMultipleFound : MovementPair
    {
        /// <summary>
        /// Uses the same -1 code as not found, so State and Text cannot tell multiple matches from
        /// no match.
        /// </summary>
        public MovementPairMultipleFound() : base(-1L, Guid.Empty)
        {
        }
    }

    public class MovementPairStoreIsNotRobot : MovementPair
    {
        /// <summary>
        /// -2 gives the "not to storage" text and blocks input.
        /// </summary>
        public MovementPairStoreIsNotRobot() : base(-2L, Guid.Empty)
        {
        }
    }
}
