using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.OKDP
{
    /// <summary>
    /// Утилиты для дерева ОКДП.
    /// </summary>
    public static class OKDPTreeUtils
    {
        /// <summary>
        /// Поиск панели с группами справочника.
        /// </summary>
        public static OKDPGroupPanel FindGroupPanel(IGridController grid)
        {
            // Returns null when there is no grid or form, so callers must handle a form that has
            // no group panel.
            if (grid == null || grid.PluginForm == null)
                return null;

            // Only the first group panel in the component list is returned; any later ones are
            // ignored.
            foreach (IPluginComponent component in grid.PluginForm.ComponentList)
                if (component is OKDPGroupPanel) return (OKDPGroupPanel) component;

            return null;
        }
    }
}
