/*
 * Decides once per process, in a static cache, whether the use check is on. Admins get true; for
 * everyone else it is the inverse of an exact permission-action test.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Security;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
	internal class ActReturnFromBuyerSecurity
	{
		private static bool? _enableUseCheck;

		public static bool EnableUseCheck
		{
			get
			{
				if (SecurityContextEx.Context.User.Is_admin)
				{
					// The admin branch also writes true into the shared cache, and later non-admin
					// reads return that cached value.
					_enableUseCheck = true;
					return true;
				}
				if (_enableUseCheck == null)
				{
					// Holding the permission turns the check off. The cast requires the current
					// context to be a SqlSecurityContext.
					bool retVal = !((SqlSecurityContext)SecurityContextEx.Context).TryPermissionActionExact("2ca01330-ca23-4b34-bc9a-29afd5603c4f");
					_enableUseCheck = retVal;
				}
				return (bool) _enableUseCheck;
			}
		}
	}
}
