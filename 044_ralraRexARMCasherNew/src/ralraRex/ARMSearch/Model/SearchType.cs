namespace ralraRex.ARMSearch.Model
{
    /// <summary>
    /// Как слова фильтра сравниваются со словами поля.
    /// </summary>
    public enum SearchType
    {
        /// <summary>Каждое слово фильтра входит в текст поля.</summary>
        Readable,
        /// <summary>Как Readable, но слово поля может отличаться от слова фильтра опечатками
        /// (сходство не ниже заданного порога).</summary>
        Similarity,
        /// <summary>Каждое слово фильтра равно целому слову поля (штрихкоды, коды).</summary>
        Token
    }
}
