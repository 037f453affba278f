namespace ReplicationLib
{
    public enum EFilterColumnForPrepareProc
    {
        /// <summary>
        /// Zero means no filter column is used for the prepare procedure.
        /// </summary>
        нет = 0,
        ID_STORE = 1,
        ID_CONTRACTOR = 2
    }

    /// <summary>
    /// Document, dictionary and stock-balance replication models; the order gives their implicit
    /// values 0, 1, 2.
    /// </summary>
    public enum EForReplicationModel
    {
        DOC,  // документы
        DCT,  // справочник
        REST, //остатки
        Undefined // модель не задана
    }

    public enum EPrepareScript
    {
        Default,
        Custom
    }

    /// <summary>
    /// Тип обработки файла подготовки при сохранении результата в транспортную базу.
    /// Требуется для рапознавания режима перезаписи записей:
    ///   1. Старший узел - установить ID текущего пользователя
    ///   2. Младший узел - пересчитать ID
    /// </summary>
    public enum EPrepareType
    {
        PREPARE, // Подготовка к репликации - классический вариант (файл скрипта)
        PREPARE_OBJECT, // .NET объект
        PREPARE_FULL // полная выгрузка объектов
    }

    public enum ESqlType
    {
        /// <summary>
        /// NONE is 0 and TEXT is pinned to 1; later members follow in order, so inserting one
        /// shifts every value after it.
        /// </summary>
        NONE = 0,
        TEXT = 1,
        NTEXT,
        IMAGE,
        BIT,
        INT,
        BIGINT,
        TINYINT,
        SMALLINT,
        NUMERIC,
        MONEY,
        TIMESTAMP,
        DATETIME,
        SMALLDATETIME,
        UNIQUEIDENTIFIER,
        BINARY
    }

    /// <summary>
    /// Member order sets the stored values, so UpdateInsert is the default.
    /// </summary>
    public enum ETableImportType
    {
        /// <summary>
        /// Если запись не найдена - вставить иначе обновить
        /// </summary>
        UpdateInsert,
        /// <summary>
        /// Вставить без проверки
        /// </summary>
        Insert,
        /// <summary>
        /// Удалить все существующие записи, затем вставить
        /// </summary>
        DeleteUpdateInsert
    }

    public enum ETransportType
    {
        /// <summary>
        /// Explicit values keep stored settings stable if members are reordered.
        /// </summary>
        Classic = 0,
        Rabbit = 1
    }

    public enum ETriggerType
    {
        DOCUMENT,
        DICTIONARY,
        DICTIONARY_FOR_ALL,
        REPLICATION_CONFIG,
        Undefined
    }
}
