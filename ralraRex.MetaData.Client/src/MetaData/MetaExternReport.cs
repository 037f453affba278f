using System;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Внешний отчёт (печатная форма, процедура выгрузки): тип отчёта в сборке отчётов.
    /// </summary>
    [Serializable]
    public class MetaExternReport
    {
        /// <summary>Полное имя типа отчёта.</summary>
        public string TypeName { get; set; }

        /// <summary>Сборка (файл) отчёта.</summary>
        public string AssemblyName { get; set; }

        /// <summary>Название для пользователя.</summary>
        public string FriendlyName { get; set; }

        /// <summary>Группа отчётов (описание ReportGroup).</summary>
        public string Group { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(FriendlyName) ? TypeName : FriendlyName;
        }
    }
}
