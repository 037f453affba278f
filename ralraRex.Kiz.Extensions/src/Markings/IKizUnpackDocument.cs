namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Документ расформирования коробов.
    /// </summary>
    public interface IKizUnpackDocument
    {
        /// <summary>
        /// Расформировывать вложенные короба вместе с внешним.
        /// </summary>
        bool IsRecursive();
    }
}
