namespace ralraRex.Assembler.Interfaces.Enums
{
    /// <summary>
    /// Статус сборки документа (ASSEMBLY.STATUS, читается как short).
    /// </summary>
    public enum AssemblyStatus : short
    {
        Canseled = -1,
        ToAssembly = 1,
        ToControl = 2,
    }
}
