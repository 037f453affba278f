/*
 * Builds the goods export file and uploads it to a configured access point. Execute resolves the
 * access point and checks the remote name first, and refuses to start if that name already exists
 * remotely. It then has GoodsYmlLoader produce a local file, sends it, and raises Progress
 * messages for creation and for upload success or failure. Finally it deletes the local copy. A
 * failed load is rethrown as the loader's stored exception.
 */
using System;
using System.IO;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.Dictionary.Server.GoodsForMindBox;

namespace ralraRex.UpdateServer.Tasks.GoodsYmlUnload
{
    /// <summary>
    /// Задача формирования файла выгрузки номенклатуры
    /// </summary>
    public class GoodsYmlUnloadTask : ITask
    {
        private readonly GoodsYmlUnloadTaskSettings _settings;

        /// <summary>
        /// Событие оповещения о ходе выполнения задачи
        /// </summary>
        public event Action<TaskProgressEventArgs> Progress;

        /// <summary>
        /// Конструктор объекта выгрузки номенклатуры
        /// </summary>
        /// <param name="settings">Параметры выгрузки</param>
        public GoodsYmlUnloadTask(GoodsYmlUnloadTaskSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Выполнение задачи
        /// </summary>
        public void Execute()
        {
            // The access point is resolved before the file name, so a missing access point is
            // reported ahead of a bad file name.
            AccessPointManager manager = GetAccessPointManager();
            string remoteFileName = GetRemoteFileName();

            // The existence check runs before the file is generated, so an existing remote file is
            // never overwritten and no export work is wasted.
            if (manager.Exists(remoteFileName))
                throw new InvalidOperationException(
                    string.Format("Файл с выбранным именем '{0}' уже существует на выбранном FTP",
                                  remoteFileName));

            GoodsYmlLoader loader = new GoodsYmlLoader();
            GoodsYmlLoadingResult result = loader.GetFile();

            if (result.IsSuccessful)
            {
                if (Progress != null)
                    Progress(new TaskProgressEventArgs("Файл с выгрузкой номенклатуры успешно создан"));

                manager.Send(result.LocalPath, remoteFileName);
                // Upload success is judged by checking for the remote file again, not by Send
                // itself. A missing file only produces a progress message and does not throw.
                if (manager.Exists(remoteFileName))
                {
                    if (Progress != null)
                        Progress(new TaskProgressEventArgs(string.Format("Файл {0} успешно передан", remoteFileName)));
                }
                else
                {
                    if (Progress != null)
                        Progress(new TaskProgressEventArgs(string.Format("Не удалось отправить файл {0} ", remoteFileName)));
                }                 

                // The local file is deleted whether or not the upload was confirmed. The delete is
                // skipped only if Send throws.
                File.Delete(result.LocalPath);
            }
            else
            {
                throw result.LastException;
            }
        }

        /// <summary>
        /// Освобождение ресурсов, занятых задачей.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Определение менеджера конечной точки
        /// </summary>
        /// <returns>Менеджер конечной точки, указанной в параметрах задачи</returns>
        private AccessPointManager GetAccessPointManager()
        {
            ACCESS_POINT_BL bl = new ACCESS_POINT_BL();
            // An id with no matching record yields null, which is turned into the exception below.
            ACCESS_POINT accessPoint = bl.Load(_settings.AccessPointId);

            if (accessPoint != null)
            {
                return new AccessPointManager(accessPoint);
            }
            throw new InvalidOperationException("Не задана конечная точка для передачи файла");
        }

        /// <summary>
        /// Определение имени файла для размещения на FTP-сервере
        /// </summary>
        /// <returns>Корректное имя файла, указанное в параметрах задачи</returns>
        private string GetRemoteFileName()
        {
            string name = _settings.RemoteFileName;
            if (string.IsNullOrEmpty(name))
            {
                throw new InvalidOperationException("Не указано имя файла для размещения на FTP");
            }

            // The comparison is case-sensitive. For example, "goods" becomes "goods.yml",
            // "goods.yml" is returned unchanged, and "goods.xml" or "goods.YML" throws.
            string extension = Path.GetExtension(name);
            if (!string.IsNullOrEmpty(extension))
            {
                if (extension != ".yml")
                {
                    throw new InvalidOperationException(String.Format("{0} - Недопустимое расширение для файла выгрузки номенклатуры. Файл должен иметь расширение .yml",extension));
                }
                return name;
            }

            return name += ".yml";
        }
    }
}
