namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Место таблицы на форме плагина. Формы называют места по-разному; каждое имя означает
    /// одно из мест.
    /// </summary>
    public enum EGridPosition
    {
        /// <summary>Единственная таблица формы.</summary>
        One = 0,

        /// <summary>Верхняя (главная) таблица.</summary>
        Up = 1,
        Upper = Up,
        Top = Up,
        TOP = Up,
        Master = Up,
        Header = Up,

        /// <summary>Нижняя (подчинённая) таблица.</summary>
        Down = 2,
        Detail = Down,
        gpDetail = Down,
        SlaveTab = Down,

        /// <summary>Таблица на левой панели.</summary>
        Left = 3,
        LEFT = Left,
        LeftPanel = Left,

        /// <summary>Таблица слева от верхней.</summary>
        UpLeft = 4,

        /// <summary>Таблица в панели фильтра.</summary>
        Filter = 5
    }
}
