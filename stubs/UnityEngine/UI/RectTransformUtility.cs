// Stand-in for Unity's RectTransformUtility (UnityEngine): with cameras mapping points one to one, a
// screen point in a rect's local space is the point minus the rect's position.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 p = rect.position;
			localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
			return true;
		}
	}
}
