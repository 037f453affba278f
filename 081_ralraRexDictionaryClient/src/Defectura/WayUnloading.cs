using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Defectura
{
    /// <summary>
    /// Automatic unloading target.
    /// </summary>
    public enum WayUnloading
    {
        // Автоотгрузка в brareLix
        brareLix,
        // Автоотгрузка в eZakaz
        eZakaz,
    }
}
