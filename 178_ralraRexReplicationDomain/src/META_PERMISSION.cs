using ralraRex.Replication.Domain;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица: PRIV. Экземпляр описывает запись [META_PERMISSION].
    /// </summary>
    public class META_PERMISSION : IBaseRepl2Entity
    {
        /// <summary>
        /// Первичный ключ - формируется инициатором создания предопределенных данных как строковое представление суррогатного ключа
        /// </summary>
        public string ID_PERMISSION { get; set; }

        /// <summary>
        /// Ключ предопределенного плагина, которому пренадлежит правило, авторализации.
        /// </summary>
        public string ID_PLUGIN { get; set; }

        /// <summary>
        /// Ключ предопределенной сущности, к которой применяется данное правило
        /// </summary>
        public string ID_CATALOG { get; set; }

        /// <summary>
        /// Ключ предопределенной роли.
        /// </summary>
        public string ID_ROLE { get; set; }

        /// <summary>
        /// Ключ предопределенного действия
        /// </summary>
        public string ID_ACTION { get; set; }

        /// <summary>
        /// Значение правила -1 [*], 0 [-], 1 [+], 
        /// 2 [**], 3 [*-], 
        /// 4 [-*], 5 [--], 6 [-+], 
        /// 7 [+-], 8 [++], 
        /// 9 [+*], 10 [*+]
        /// </summary>
        public int VALUE { get; set; }
    }
}
