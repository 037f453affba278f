namespace ralraRex.Interfaces
{
	/// <summary>
	/// One name-value condition of a parameter set.
	/// </summary>
	public interface ISingleParamSet
	{
		string Name { get; }
		object Value { get; set; }
	}
}
