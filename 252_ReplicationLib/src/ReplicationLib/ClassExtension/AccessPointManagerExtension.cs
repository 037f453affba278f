using System;
using System.Collections.Generic;
using System.IO;

using ralraRex.CommonEx.AccessPoint;

namespace ReplicationLib.ClassExtension
{
    public static class AccessPointManagerExtension
    {
        /// <summary>
        /// Список файлов по маске, без файлов, которые еще загружаются (расширение .DOWNLOAD).
        /// Файлы с ошибкой в имени пропускаются и пишутся в лог.
        /// </summary>
        public static List<string> GetFilesValided(this AccessPointManager apm, string aMask)
        {
            List<string> ret = new List<string>();

            List<string> fileList = apm.GetFiles(aMask);
            foreach (string fileName in fileList)
            {
                try
                {
                    //в любом случае тестим как строку на правильность, возможны ситуации // имя/файл.расширение
                    string fn = Path.GetFileName(fileName);
                    //если расширение DOWNLOAD, то пропускаем
                    if (Path.GetExtension(fileName).ToUpper() == ".DOWNLOAD")
                        continue;
                    ret.Add(fileName);
                }
                catch (Exception ex)
                {
                    // A bad name is logged and dropped, so one malformed name does not stop the
                    // rest of the list from being returned.
                    ReplLog.Error("*** Обнаружена ошибка в имени файла: {0}\n{1}"
                        , fileName
                        , ex.ToString());
                }
            }
            return ret;
        }
    }
}
