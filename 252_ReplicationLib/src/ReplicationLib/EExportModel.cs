using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ReplicationLib
{
    /// <summary>
    /// Класс на основе экспортируемой модели из ERP, но здесь оно заранее задано и не меняется. 
    /// Класс реплекационной модели. программный. Справочник в схеме replication.
    /// УСТАРЕЛ!
    /// </summary>
    public class EExportModel
    {
        public const string CENTER = "CENTER";
        public const string PERIFERIA = "PERIFERIA";
        public const string AUDITOR = "AUDITOR";

        public EExportModel(string code, string name)
        {
            this.code = code;
            this.name = name;
        }

        /// <summary>
        /// Returns the display name, so controls bound to List show the localized name and not the
        /// code.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        string code;
        public string Code
        {
            get { return code; }
        }

        string name;

        /// <summary>
        /// Наименование.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Создается при первом доступе к List
        /// </summary>
        private static List<EExportModel> list;
        /// <summary>
        /// Полный список.
        /// </summary>
        public static List<EExportModel> List
        {
            get
            {
                if (list == null)
                {
                    // Built once on first read and then shared; later reads return the same
                    // instance, so changes made by callers are seen everywhere. The order set here
                    // (PERIFERIA, CENTER, AUDITOR) is the order callers get.
                    list = new List<EExportModel>();
                    list.Add(new EExportModel(PERIFERIA, "Периферия"));
                    list.Add(new EExportModel(CENTER, "Центр"));
                    list.Add(new EExportModel(AUDITOR, "Аудитор"));
                }
                return list;
            }
        }

    }
}
