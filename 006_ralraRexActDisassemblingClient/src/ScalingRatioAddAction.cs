/*
 * Groups three public static string identifiers for a plugin, a catalog and an action; instances
 * hold no state, since the constructor does nothing.
 */
using System;
namespace ralraRex.ActDisassembling.Client
{
    internal class ScalingRatioAddAction
    {
        public ScalingRatioAddAction()
        {
        }
        public static String PluginId = "898e573a-1c53-40af-9983-20dddeec3692";
        public static String CatalogId = "0";
        public static String ActionId = "26048813-f483-4186-8799-f1aa34ccc574";
    }
}
