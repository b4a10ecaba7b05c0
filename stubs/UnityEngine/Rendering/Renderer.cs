// Stand-in for Unity's Renderer, SpriteRenderer and MeshRenderer (UnityEngine): what an object would
// be drawn with (materials, sprite, colour, sorting), kept as state. Nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] m_Materials;
		// The slots when they hold this renderer's own copies (made by the first read of material(s)); a
		// copy of the renderer made by Instantiate has new slots, so it makes its own copies in turn.
		private Material[] instanced;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }

		// Headless objects have no mesh: a unit box at the object's position.
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }

		private Material[] Slots
		{
			get
			{
				if (m_Materials == null)
				{
					Material m = new Material((Shader)null);
					m.name = "Default-Material";
					m_Materials = new Material[] { m };
				}
				return m_Materials;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])Slots.Clone(); }
			set
			{
				m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
				instanced = null;
			}
		}

		public Material sharedMaterial
		{
			get { return Slots.Length > 0 ? Slots[0] : null; }
			set
			{
				if (Slots.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
				instanced = null;
			}
		}

		// As in Unity, reading material(s) gives this renderer its own copies, so that changing them
		// leaves the other renderers sharing the material alone.
		public Material[] materials
		{
			get { MakeInstances(); return (Material[])m_Materials.Clone(); }
			set { sharedMaterials = value; }
		}

		public Material material
		{
			get { MakeInstances(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterial = value; }
		}

		private void MakeInstances()
		{
			Material[] slots = Slots;
			if (instanced == slots)
				return;
			for (int i = 0; i < slots.Length; i++)
				if (slots[i] != null)
				{
					Material copy = new Material(slots[i]);
					copy.name = slots[i].name + " (Instance)";
					slots[i] = copy;
				}
			instanced = slots;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}
}
