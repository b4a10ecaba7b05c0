// Stand-in for TextMeshPro's TextMeshPro component (TMPro): a text label placed in the 3D scene.
namespace TMPro
{
	public class TextMeshPro : TMP_Text
	{
	}
}
