// Stand-in for Unity's Canvas and RenderMode (UnityEngine): a UI root's sorting and camera, kept as
// state.
namespace UnityEngine
{

	public sealed class Canvas : Behaviour
	{
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
		public Camera worldCamera { get; set; }
	}
}
