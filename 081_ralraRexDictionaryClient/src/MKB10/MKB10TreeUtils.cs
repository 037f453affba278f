/*
 * Locates the MKB10 group tree panel among the components of the grid's plugin form.
 */
using System.Collections.Generic;

using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public static class MKB10TreeUtils
    {
        public static MKB10GroupPanel FindGroupPanel(IGridController grid)
        {
            // Returns null for a missing grid or form, and also when no MKB10GroupPanel is found;
            // the first match wins.
            if (grid == null || grid.PluginForm == null)
                return null;

            foreach (IPluginComponent x in grid.PluginForm.ComponentList)
            {
                if (x is MKB10GroupPanel)
                    return (MKB10GroupPanel)x;
            }

            return null;
        }
    }
}
