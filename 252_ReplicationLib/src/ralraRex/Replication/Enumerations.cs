using System.ComponentModel;

namespace ralraRex.Replication
{
    #region Типы репликаций
    /// <summary>
    /// Типы репликаций
    /// </summary>
    public enum EReplicationType
    {
        /// <summary>
        /// Репликация.
        /// </summary>
        [Description("Репликация")]
        General,
        /// <summary>
        /// Начальная выгрузка.
        /// </summary>
        [Description("Начальная выгрузка")]
        Snapshot,
        // Имя, под которым репликацию называет Manifest.
        Replication = General
    }
    #endregion

    #region Вид моделей
    /// <summary>
    /// Вид моделей
    /// </summary>
    public enum EReplicationModel
    {
        // Синонимы: те же модели под именами вызывающих. Имя модели уходит в БД (@REPLICATION_MODEL)
        // через ToString, а Mono сортирует значения неустойчиво (Array.Sort) и ищет имя двоичным
        // поиском; при этом порядке ToString дает основное имя. Порядок не менять.
        // Задача сервера обновлений (227).
        AllModel = ALL,
        DctCommon = DCT_FOR_ALL,
        DctUpdate = DCT,
        // Транспорт (254): модели файлов сессий и точек доступа.
        D1 = DOC,
        Center = DOC,

        /// <summary>
        /// Все модели
        /// </summary>
        [Description("Все модели")]
        ALL = 0,
        /// <summary>
        /// Документы
        /// </summary>
        [Description("Документы")]
        DOC,
        /// <summary>
        /// Справочники
        /// </summary>
        [Description("Справочники")]
        DCT,
        /// <summary>
        /// Справочники для всех
        /// </summary>
        [Description("Справочники для всех")]
        DCT_FOR_ALL,
        /// <summary>
        /// Остатки
        /// </summary>
        [Description("Остатки")]
        REST,

        // Окно репликации (255): модель не задана, то есть все.
        None = ALL,
        // Программа репликации (251).
        All = ALL,
        Doc = DOC,
        Dict = DCT,
        DictNotForAll = DCT_FOR_ALL,
        Rests = REST,
        // Задача сервера обновлений (227).
        Rest = REST,
        // Транспорт (254).
        D2 = DCT,
        D4 = REST,
        Two = REST,
        AutonomousWithoutRest = DCT,
        Autonomous = DCT_FOR_ALL,
        AutonomousWithRest = REST
    }
    #endregion

    #region Тип данных репликации - Сессия / Ответ
    /// <summary>
    /// Тип данных репликации - Сессия / Ответ.
    /// </summary>
    public enum EReplicationSessionFileType
    {
        /// <summary>
        /// Сессия.
        /// </summary>
        [Description("Сессия")]
        Session,
        /// <summary>
        /// Ответка.
        /// </summary>
        [Description("Ответка")]
        Resp,
        // Имя, под которым сессию называет ReplicationConfigMis.
        Data = Session
    }
    #endregion

    #region Направление репликации - Выгрузка / Загрузка
    /// <summary>
    /// Направление репликации - Выгрузка / Загрузка.
    /// </summary>
    public enum EReplicationSessionDirection
    {
        // Имена, под которыми направление называет DbSession. FromMe стоит до основного имени:
        // так ToString дает основное имя. Порядок не менять.
        FromMe = Export,
        /// <summary>
        /// Выгрузка.
        /// </summary>
        [Description("Экспорт")]
        Export = 0,
        /// <summary>
        /// Загрузка.
        /// </summary>
        [Description("Импорт")]
        Import,
        ToMe = Import
    }
    #endregion

    #region Состояния сессии
    /// <summary>
    /// Состояния сессии.
    /// </summary>
    public enum EReplicationSessionState
    {
        /// <summary>
        /// ОТСУТСТВУЕТ СЕССИЯ В БД.
        /// </summary>
        [Description("Сессия в бд отсутствует")]
        NONE,
        /// <summary>
        /// СОЗДАНА, ГОТОВА К ОТПРАВКЕ.
        /// </summary>
        [Description("Сессия готова к отправке")]
        NEW,
        /// <summary>
        /// ОТПРАВЛЕНА.
        /// </summary>
        [Description("Сессия отправлена")]
        SENT_OK,
        /// <summary>
        /// ОШИБКА ПРИ ОТПРАВКЕ.
        /// </summary>
        [Description("Ошибка при отправке сессии")]
        SENT_ERR,
        /// <summary>
        /// ЭКСПОРТИРОВАНА OK.
        /// </summary>
        [Description("Сессия экспортирована")]
        RESP_OK,
        /// <summary>
        /// ОШИБКА ПРИ ЭКСПОРТЕ.
        /// </summary>
        [Description("Ошибка при экспорте сессии")]
        RESP_ERR,
        /// <summary>
        /// ИМПОРТИРОВАНА OK.
        /// </summary>
        [Description("Сессия импортирована")]
        IMP_OK,
        /// <summary>
        /// ОШИБКА ПРИ ИМПОРТЕ.
        /// </summary>
        [Description("Ошибка при импорте сессии")]
        IMP_ERR
    }
    #endregion

    #region Состояния сессии ВХОДЯЩАЯ
    /// <summary>
    /// Состояния сессии ВХОДЯЩАЯ.
    /// </summary>
    public enum EReplicationSessionStateIn
    {
        /// <summary>
        /// СЕССИЯ СОЗДАНА, ГОТОВА К ИМПОРТУ.
        /// </summary>
        New = 0,
        /// <summary>
        /// ИМПОРТИРОВАНА OK.
        /// </summary>
        ImportedOk = 1,
        /// <summary>
        /// ОШИБКА ПРИ ИМПОРТЕ.
        /// </summary>
        ImportedErr = 2
    }
    #endregion

    #region Состояния сессии ИСХОДЯЩАЯ
    /// <summary>
    /// Состояния сессии ИСХОДЯЩАЯ.
    /// </summary>
    public enum EReplicationSessionStateOut
    {
        /// <summary>
        /// СЕССИЯ СОЗДАНА, ГОТОВА К ОТПРАВКЕ.
        /// </summary>
        New = 0,
        /// <summary>
        /// ОТПРАВЛЕНА OK.
        /// </summary>
        SentOk = 1,
        /// <summary>
        /// ОШИБКА ПРИ ОТПРАВКЕ.
        /// </summary>
        SentErr = 2,
        /// <summary>
        /// ОТВЕТКА СФОРМИРОВАНА.
        /// </summary>
        RespOk = 3,
        /// <summary>
        /// ОШИБКА ЭКСПОРТА.
        /// </summary>
        RespErr = 4,
        // Имена, под которыми состояния ставят действия окна репликации (255).
        NEW = New,
        RESP_OK = RespOk
    }
    #endregion

    #region Типы ресурсов Lock
    /// <summary>
    /// Типы ресурсов Lock.
    /// </summary>
    public enum EReplicationLockResource
    {
        /// <summary>
        /// Файлы сессии на сервере после приема в БД.
        /// </summary>
        AP_I,
        /// <summary>
        /// Импорт
        /// </summary>
        R_IM,
        /// <summary>
        /// Экспорт
        /// </summary>
        R_EX,
        /// <summary>
        /// Формирование сессий
        /// </summary>
        R_CR,
        /// <summary>
        /// Проверка прав доступа в транспорте
        /// </summary>
        R_CH,
        /// <summary>
        /// Синхронизация сессий
        /// </summary>
        R_RS,
        /// <summary>
        /// Согласование ответок
        /// </summary>
        R_RR,
        /// <summary>
        /// Резервное копирование
        /// </summary>
        RDWH,
        /// <summary>
        /// Создание сессий из окна репликации (255)
        /// </summary>
        SessionExport,
        /// <summary>
        /// Загрузка сессий из окна репликации (255)
        /// </summary>
        SessionImport,
        /// <summary>
        /// Отправка сессий из окна репликации (255)
        /// </summary>
        SessionSend
    }
    #endregion

    #region Типы партнеров
    /// <summary>
    /// Типы партнеров
    /// </summary>
    public enum EReplicationPartnerType
    {
        /// <summary>
        /// Не задано
        /// </summary>
        [Description("Не задано")]
        None,
        /// <summary>
        /// Центр
        /// </summary>
        [Description("Центр")]
        Center,
        /// <summary>
        /// Перефирия
        /// </summary>
        [Description("Перефирия")]
        Periferia,
        /// <summary>
        /// Аудитор
        /// </summary>
        [Description("Аудитор")]
        Auditor
    }
    #endregion

    #region Типы закрытия старых сессий
    /// <summary>
    /// Типы закрытия старых сессий
    /// </summary>
    public enum EReplicationCloseSession
    {
        /// <summary>
        /// Старые сессии
        /// </summary>
        [Description("Старые сессии")]
        Old,
        /// <summary>
        /// Дыры в сессиях
        /// </summary>
        [Description("Дыры в сессиях")]
        Hole,
        // Имена, под которыми виды закрытия передает программа репликации (251).
        CloseOldSession = Old,
        CloseHoleInSession = Hole
    }
    #endregion

    #region  Состояния транспорта
    /// <summary>
    /// Состояния транспорта.
    /// </summary>
    public enum EReplicationTransport
    {
        /// <summary>
        /// Не запускать транспорт на импорт
        /// </summary>
        [Description("Не запускать транспорт на импорт")]
        NoRunTransportImport,
        /// <summary>
        /// Не запускать транспорт на экспорт
        /// </summary>
        [Description("Не запускать транспорт на экспорт")]
        NoRunTransportExport,
        /// <summary>
        /// Не запускать транспорт
        /// </summary>
        [Description("Не запускать транспорт")]
        NoRunTransportAny,
        // Имена, под которыми программа репликации (251) передает запрет транспорта.
        Import = NoRunTransportImport,
        Export = NoRunTransportExport,
        Any = NoRunTransportAny
    }
    #endregion

}
