// Stand-in for the maker's utilities namespace (Mitaza.Utils): the scripts name it in `using` lines
// and call nothing in it, so it only has to exist.
namespace Mitaza.Utils
{
	internal static class Namespace { }
}
