namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Где строка поиска ставит знаки подстановки LIKE (см. Utils.LikeFilter). Поля выбора
    /// называют способы по-разному; каждое имя означает один из способов.
    /// </summary>
    public enum ELikeTextOption
    {
        /// <summary>Текст как есть, без подстановки.</summary>
        None = 0,
        NONE = None,
        Default = None,
        Auto = None,
        Disabled = None,
        NoSearch = None,
        NotELike = None,
        LikeOFF = None,

        /// <summary>С начала строки: 'abc%'.</summary>
        StartWith = 1,
        StartsWith = StartWith,
        Start = StartWith,
        BEGIN = StartWith,
        BeginText = StartWith,
        BeginsWith = StartWith,
        BeginInclude = StartWith,
        FromBegin = StartWith,
        LeftStartsWith = StartWith,
        LeftSide = StartWith,
        LeftOnly = StartWith,
        Right = StartWith,
        GT = StartWith,

        /// <summary>С конца строки: '%abc'.</summary>
        EndWith = 2,

        /// <summary>В любой части строки: '%abc%'.</summary>
        Both = 3,
        All = Both,
        AnyPart = Both,
        Combined = Both,
        Contain = Both,
        Contains = Both,
        ContainOnlyCaseInsens = Both,
        ELikeSearch = Both,
        Full = Both,
        LeftAndRight = Both,
        LeftRight = Both,
        Like = Both,
        LikeFull = Both,
        RightLeft = Both,
        SearchByNameLocalizing = Both,
        SelectAll = Both,
        Substring = Both
    }
}
