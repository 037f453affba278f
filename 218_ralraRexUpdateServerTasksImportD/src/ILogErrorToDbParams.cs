/*
 * Callers check IsHasError, then have ToXml write the error's fields under the given node.
 */
using System.Xml;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    internal interface ILogErrorToDbParams
    {
        bool IsHasError { get; }
        void ToXml( XmlNode aRoot );
    }
}
