namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Как открыть форму плагина: журналом в рабочей области, окном выбора или сразу для
    /// добавления документа.
    /// </summary>
    public enum EFormKind
    {
        /// <summary>Журнал в рабочей области.</summary>
        List = 0,
        GridForm = List,
        ObjectGrid = List,
        INPLACE = List,
        Child = List,

        /// <summary>Окно выбора.</summary>
        Find = 1,

        /// <summary>Журнал с открытием формы нового документа.</summary>
        Add = 2
    }
}
