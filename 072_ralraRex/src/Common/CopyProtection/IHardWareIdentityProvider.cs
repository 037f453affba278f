/*
 * Declares a source of a hardware identity token as a string.
 */
namespace ralraRex.Common.CopyProtection
{
	public interface IHardWareIdentityProvider
	{
		string GetToken();
	}
}
