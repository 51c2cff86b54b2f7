// Stand-in for Boo's runtime (Boo.Lang.Runtime), called by the scripts converted from UnityScript.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
	}
}
