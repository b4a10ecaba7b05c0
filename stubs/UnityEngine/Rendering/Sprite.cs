// Stand-in for Unity's Sprite (UnityEngine): a rectangle of a texture with a pivot.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

		// A blank placeholder (Resources.Load of art): the whole of a 1x1 texture.
		public Sprite()
		{
			texture = new Texture2D();
			rect = new Rect(0, 0, 1, 1);
			pivot = new Vector2(0.5f, 0.5f);
		}

		// pivot is given relative to the rect (0..1) and kept in pixels, as Unity does.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.pixelsPerUnit = pixelsPerUnit;
			s.name = texture != null ? texture.name : string.Empty;
			return s;
		}
	}
}
