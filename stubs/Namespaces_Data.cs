// Stand-in for the JsonFx library's namespace (JsonFx.Json): one script names it in a using line and
// uses nothing from it, and no NuGet package of it is served. A namespace only exists in a compiled
// assembly when a type is declared in it, hence the internal marker.
namespace JsonFx.Json
{
	internal static class NamespaceMarker { }
}
