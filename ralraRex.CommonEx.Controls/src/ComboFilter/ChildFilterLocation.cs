namespace ralraRex.CommonEx.ComboFilter
{
    /// <summary>
    /// Где составной фильтр ставит условие: в первом ряду (видно сразу) или в конце раскрываемого
    /// списка условий.
    /// </summary>
    public enum ChildFilterLocation
    {
        FirstLevel,
        EndSubfilters
    }
}
