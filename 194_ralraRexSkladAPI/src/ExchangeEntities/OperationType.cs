/*
 * Operation kinds as a data contract enum; each member, marked EnumMember, is serialized by its
 * name.
 */
using System.Runtime.Serialization;

namespace ralraRex.SkladAPI.ExchangeEntities
{
    [DataContract]
    public enum OperationType
    {
        /// <summary>
        /// None is the zero value, so an OperationType left unset stays None.
        /// </summary>
        [EnumMember]
        None,

        [EnumMember]
        Acceptance,

        [EnumMember]
        Shipping,

        [EnumMember]
        BoxDisband,

        [EnumMember]
        PackageInfo
    }
}
