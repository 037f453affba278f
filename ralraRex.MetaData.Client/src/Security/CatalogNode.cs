using System;

namespace ralraRex.MetaData.Security
{
    /// <summary>
    /// Каталог плагина, в пределах которого раздаются права (узел дерева каталогов).
    /// </summary>
    [Serializable]
    public class CatalogNode
    {
        public string Id_catalog { get; set; }

        public string Id_parent { get; set; }

        public string Id_plugin { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
