namespace ReplicationLib.Client
{
    /// <summary>
    /// Тип поля для замены префиксов в именах файлов
    /// </summary>
    public enum EFilePrefix
    {
        /// <summary>
        /// None is 0, so a default or unset field selects no prefix replacement.
        /// </summary>
        None = 0,
        ResponseDoc,
        ResponseDct,
        DataDoc,
        DataDct,
        DataDctForAll,
        Rest
    }
}

namespace ReplicationLib.Snapshot
{
    /// <summary>
    /// Values start at 1, so a zero read from storage matches neither step.
    /// </summary>
    public enum SnapShotSqlSequence
    {
        /// <summary>
        /// Description attribute texts are the captions shown to the user; renaming a member leaves
        /// them unchanged.
        /// </summary>
        [System.ComponentModel.Description("Перед загрузкой данных")]
        BeforeData = 1,
        [System.ComponentModel.Description("После загрузки данных")]
        AfteData = 2
    }

    /// <summary>
    /// Values are explicit, from 1 to 4, so they can be stored as numbers; keep existing ones
    /// unchanged.
    /// </summary>
    public enum SnapShotSqlType
    {
        [System.ComponentModel.Description("Процедура")]
        Procedure = 1,
        [System.ComponentModel.Description("Функция")]
        Function = 2,
        [System.ComponentModel.Description("Триггер")]
        Triger = 3,
        [System.ComponentModel.Description("Текс SQL")]
        Text = 4
    }

    /// <summary>
    /// Режим редактирования конфигурации по снимкам
    /// </summary>
    public enum SnapshotConfigEditMode
    {
        /// <summary>
        /// HeadOnly edits only the snapshot header; HeadAndItems also exposes its items.
        /// </summary>
        HeadOnly,
        HeadAndItems
    }
}

namespace ralraRex.Replication
{
    /// <summary>
    /// Режим формирования элементов для экспорта и отображения
    /// </summary>
    public enum ELoadSessionMode
    {
        Auto,
        FromFile
    }

    public enum EReplWorkFolderDirection
    {
        Export,
        Import
    }

    /// <summary>
    /// Замечание:
    /// При добавлении или удалении значений - обязательно выполнить корректировку перечисления ReplicationUtils.FlagForButton
    /// </summary>
    public enum EReplicationAction
    {
        /// <summary>
        /// All is 0 and carries no Description, so it is the default and has no display caption.
        /// </summary>
        All = 0,
        [System.ComponentModel.Description("Загрузка")]
        Import = 1,
        [System.ComponentModel.Description("Создание")]
        Create = 2,
        [System.ComponentModel.Description("Экспорт")]
        Export = 3,
        [System.ComponentModel.Description("Загрузка ответок")]
        ImportResp = 4,
        // Имена, под которыми действия передают программа репликации (251), задача сервера
        // обновлений (227) и окно репликации (255).
        Load = Import,
        Crate = Create,
        Send = Export,
        LoadResp = ImportResp,
        ImportResponse = ImportResp,
        Response = ImportResp
    }

    /// <summary>
    /// Вид объектов в локальном хранилище (Current\Clean)
    /// </summary>
    public enum EReplicationClearLocalStorage
    {
        /// <summary>
        /// All is the first member, so a default value means every kind of local object.
        /// </summary>
        All,
        Doc,
        Dct,
        Resp,
        RestDct,
        Rest,
        // Имена, под которыми виды передает программа репликации (251).
        ClearAll = All,
        ClearResp = Resp,
        ClearRespDct = RestDct,
        ClearRests = Rest
    }
}
