/*
 * Data contract for a user that holds a GUID, a name and a number, each marked both as DataMember
 * and as DataProperty.
 */
using System.Runtime.Serialization;

namespace ralraRex.SkladAPI
{
    [DataContract]
    public class User
    {
		[ralraRex.MetaData.Server.DataProperty]
		[DataMember]
		public System.Guid IdUser { get; set; }
		[DataMember]
		[ralraRex.MetaData.Server.DataProperty]
		public string Name { get; set; }
		[ralraRex.MetaData.Server.DataProperty]
		[DataMember]
		public int Number { get; set; }
	} // User
} // ralraRex.SkladAPI
