namespace ralraRex.Common.ImpExp
{
	/// <summary>
	/// Определяет общий предок для всех файловых источников/назначений
	/// </summary>
	public abstract class ImpExpFileProvider : ImpExpProviderBase
	{
		protected ImpExpFileProvider() : base()
		{
		}
	}
}
