// Stand-in for the MiniJSON and SimpleDB namespaces: src files import them (using MiniJSON; using
// SimpleDB;) but use nothing from them. A namespace exists in C# only when it holds a type, so each
// gets one internal placeholder.
namespace MiniJSON
{
	internal class Placeholder
	{
	}
}

namespace SimpleDB
{
	internal class Placeholder
	{
	}
}
