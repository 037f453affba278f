namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Как форма плагина отдаёт выбор: не выбирает (обычный журнал), выбирает одну строку или
    /// несколько. Формы называют режимы по-разному; каждое имя означает один из режимов.
    /// </summary>
    public enum ESelectMode
    {
        /// <summary>Журнал без выбора.</summary>
        None = 0,
        NoSelect = None,
        NoSelection = None,
        Grid = None,
        Programm = None,

        /// <summary>Выбор одной строки.</summary>
        Single = 1,
        SINGLE = Single,
        SingleRow = Single,
        SingleSelect = Single,
        SelectOne = Single,
        SelectOneRow = Single,
        SelectSingleRow = Single,
        SelectRecord = Single,
        Select = Single,
        SELECT = Single,
        SelectMode = Single,
        SelectDialog = Single,
        SelectOnEnter = Single,
        Pick = Single,
        Accept = Single,
        MODE_SIMPLE = Single,
        modeSingleSelect = Single,
        smSingle = Single,
        tsmChoose = Single,

        /// <summary>Выбор нескольких строк.</summary>
        Multi = 2,
        Multiple = Multi,
        MultiSimple = Multi,
        MutiSelect = Multi,
        SelectedRows = Multi,
        SelectAll = Multi,
        smMultiple = Multi
    }
}
