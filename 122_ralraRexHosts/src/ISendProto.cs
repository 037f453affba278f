namespace ralraRex.Hosts
{
	/// <summary>
	/// Where the download manager sends data for the update server: a remote folder
	/// (SendProtoBase) or a mail box (SendProtoMail).
	/// </summary>
	public interface ISendProto
	{
	}
}
