// Stand-in for TextMeshPro's TextMeshProUGUI component (TMPro): a text label on a UI canvas.
namespace TMPro
{
	public class TextMeshProUGUI : TMP_Text
	{
	}
}
