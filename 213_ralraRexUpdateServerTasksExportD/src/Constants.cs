/*
 * Holds the version string written into the daily and monthly report headers.
 */
namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    class Constants
    {
        public const string XML_VERSION = "0.1";
    }
}
