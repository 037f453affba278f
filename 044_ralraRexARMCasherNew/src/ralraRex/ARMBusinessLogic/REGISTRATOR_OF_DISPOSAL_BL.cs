using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.Registrator.Server;
using static ralraRex.RegistratorWrapper.ReportForDocumentOut;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Регистратор выбытия на рабочем месте кассира: марки, которые вернул регистратор по чеку,
    /// сохраняются в БД (USP_KIZ_MARKS_SAVE_FromXml, Registrator_BL).
    /// </summary>
    public class REGISTRATOR_OF_DISPOSAL_BL
    {
        /// <summary>
        /// Сохраняет марки в БД кассы (loadAsEmployee) или в серверную БД; строка подключения
        /// процесса после вызова прежняя.
        /// </summary>
        public static void StoreMarksToDb(List<Mark> marks, bool loadAsEmployee)
        {
            var saved = ConnectionStringProvider.Current;
            try
            {
                ConnectionStringProvider.Current = new ArmServerConnectionString(loadAsEmployee);
                Registrator_BL.StoreMarksToDb(marks);
            }
            finally
            {
                ConnectionStringProvider.Current = saved;
            }
        }
    }
}
