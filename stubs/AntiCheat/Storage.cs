// Stand-in for Anti-Cheat Toolkit's storage namespace (CodeStage.AntiCheat.Storage): three scripts name it
// in a using line and use nothing from it. A namespace only exists in a compiled assembly when a type is
// declared in it, hence the internal marker.
namespace CodeStage.AntiCheat.Storage
{
	internal static class NamespaceMarker { }
}
