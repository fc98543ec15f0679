// Stand-in for the Prime31 namespaces P31 and P31RestKit, which files import but use nothing from.
namespace P31
{
	public static class Placeholder { }
}

namespace P31RestKit
{
	public static class Placeholder { }
}
