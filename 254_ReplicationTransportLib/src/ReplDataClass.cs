using ralraRex.Replication;
using ReplicationLib;
using System.IO;
using ralraRex.MetaData.Core;
using Newtonsoft.Json;

/// <summary>
/// Класс полностью аналогичный класс с одноименным названием реализованным в Publisher в проекте ReplicationLib
/// любое изменение в классе - обязательно согласовывать - так как классы во взаимодействии друг с другом.
/// </summary>

namespace ReplicationTransportLib
{
    #region ReplConsumerClass

    #region ReplFileSession8RespBodyItem
    /// <summary>
    /// Flat copy of a FileSession joined with the body of its response, kept in one object.
    /// </summary>
    public class ReplFileSession8RespBodyItem
    {
        /// <summary>
        /// Обрабатываемый файл
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Файл обработан без ошибок
        /// </summary>
        public bool IsOK { get; set; }

        /// <summary>
        /// Признак ответного файла
        /// </summary>
        public bool IsResponce { get; set; }

        /// <summary>
        /// Тип или вид обмена данными
        /// </summary>
        public EReplicationModel Model { get; set; }

        /// <summary>
        /// ГлобКод отправляющей ноды
        /// </summary>
        public string GlobalCodeFrom { get; set; }

        /// <summary>
        /// ГлобКод отправляющей сети
        /// </summary>
        public string GlobalCodeFromNetwork { get; set; }

        /// <summary>
        /// ГлобКод получающей ноды   
        /// </summary>
        public string GlobalCodeTo { get; set; }

        /// <summary>
        /// Номер сессии
        /// </summary>
        public int SessionNumber { get; set; }

        public string RespBody { get; set; }

        /// <summary>
        /// Both arguments must be non-null; every field is copied from the session except RespBody,
        /// which comes from aRespBody.Body.
        /// </summary>
        public ReplFileSession8RespBodyItem(FileSession aFileSession, RespBody aRespBody)
        {
            this.FileName = aFileSession.FileName;
            this.IsOK = aFileSession.IsOK;
            this.IsResponce = aFileSession.IsResponce;
            this.Model = aFileSession.Model;
            this.GlobalCodeFrom = aFileSession.GlobalCodeFrom;
            this.GlobalCodeFromNetwork = aFileSession.GlobalCodeFromNetwork;
            this.GlobalCodeTo = aFileSession.GlobalCodeTo;
            this.SessionNumber = aFileSession.SessionNumber;
            this.RespBody = aRespBody.Body;
        }
    }
    #endregion
    #region ReplFileSession8DownloadFilter
    /// <summary>
    /// Класс для хранения информации о том в какую очередь после фильтрации может попасть файл при скачивании
    /// </summary>
    public class ReplFileSession8DownloadFilter
    {
        /// <summary>
        /// Pairs a downloaded session with the result of filtering it.
        /// </summary>
        public FileSession FileSession { get; set; }
        public ReplFileSessionToDo Filtered { get; set; }

        public ReplFileSession8DownloadFilter(FileSession aFileSession, ReplFileSessionToDo aFiltered)
        {
            this.FileSession = aFileSession;
            this.Filtered = aFiltered;
        }
    }
    #endregion
    #region ReplFileSession8FileInfo
    /// <summary>
    /// Links a session to its file on disk. TagCounter always starts at 0.
    /// </summary>
    public class ReplFileSession8FileInfo
    {
        public int TagCounter { get; set; }
        public FileSession FileSession { get; set; }
        public FileInfo FileInfo { get; set; }

        public ReplFileSession8FileInfo(FileSession aFileSession, FileInfo aFileInfo)
        {
            this.TagCounter = 0;
            this.FileSession = aFileSession;
            this.FileInfo = aFileInfo;
        }
    }
    #endregion
    #region ReplFileSessionToDo
    /// <summary>
    /// Класс предназначен для хранения информации о сессионных файлах
    /// которые получены по транспорту, то есть из очереди сообщений.
    /// То есть реализует описание транспортного пакета.
    /// </summary>
    public class ReplFileSessionToDo
    {
        /// <summary>
        /// Краткое описание файла.
        /// п.ч. для недопущения ошибочного получения файла
        /// при неверном указании файла в буфер обмена
        /// R8 - ну эти не допустимо принимать 
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Имя сессионного файла
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Что нужно сделать с файлом
        /// с учётом ФИЛЬТРА только собственный импорт и только GStore
        /// </summary>
        public string ToDoWithGStore { get; set; }

        /// <summary>
        /// Что нужно сделать с файлом
        /// с учётом ФИЛЬТРА только собственный импорт
        /// </summary>
        public string ToDoWithRawData { get; set; }

        /// <summary>
        /// Что нужно сделать с файлом
        /// с учётом ФИЛЬТРА только import - всех импортов
        /// </summary>
        public string ToDoWithImport { get; set; }

        /// <summary>
        /// Описание ошибки - если присутствует.
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// Has no description, unlike the other fields.
        /// </summary>
        public string SessionState { get; set; }
    }
    #endregion

    #endregion
}
