// Stand-in for the namespace Boo.Lang.Runtime (the Boo language runtime, served by no registry).
// Screenshot.cs imports it and uses nothing of it; a namespace exists for an importing assembly
// only through a type, so this one holds an empty class.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
	}
}
