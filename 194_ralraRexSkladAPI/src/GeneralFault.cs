/*
 * Data contract with no members; only its type is carried.
 */
namespace ralraRex.SkladAPI
{
    using System.Runtime.Serialization;

    [DataContract]
    public class GeneralFault
    {
    }
}
