// Stand-in for Unity's Renderer, SpriteRenderer and MeshRenderer (UnityEngine): what an object would
// be drawn with (materials, sprite, colour, sorting), kept as state. Nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] m_Materials;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		// Headless objects have no mesh: a unit box at the object's position.
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }

		public Material[] sharedMaterials
		{
			get
			{
				if (m_Materials == null)
					m_Materials = new Material[] { new Material((Shader)null) };
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material sharedMaterial
		{
			get { Material[] m = sharedMaterials; return m.Length > 0 ? m[0] : null; }
			set
			{
				Material[] m = sharedMaterials;
				if (m.Length == 0)
					m = new Material[1];
				m[0] = value;
				m_Materials = m;
			}
		}

		// Headless: the renderer's own materials are the shared ones (no per-renderer copies).
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}
}
