namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// The part of an SST file a line (and a column) belongs to: the header line or a body line.
	/// </summary>
	public enum SSTColumnLocation
	{
		Header,
		Body
	}
}
