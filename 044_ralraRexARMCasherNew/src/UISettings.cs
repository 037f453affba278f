/*
 * Holds the KIZ grid layout, which is its splitter position and whether it is collapsed.
 */
namespace ralraRex.ARMCasherNew
{
    internal class UISettings
    {
        /// <summary>положение разделителя таблицы КИЗ</summary>
        public int KizGridSplitterPosition { get; set; }


        public bool KizGridCollapsed { get; set; }
    }
}
