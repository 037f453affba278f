/*
 * Numeric codes for the formats a transport payload can be in.
 */
namespace ReplicationTransportLib
{
    public enum EContentFormat
    {
        Text = 1,
        Xml = 2,
        Json = 3,  
        Rar = 4,
        Zip = 5,
    }
}
