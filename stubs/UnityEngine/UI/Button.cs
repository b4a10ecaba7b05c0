// Stand-in for Unity's Button (UnityEngine.UI): a Selectable (whether it takes input).
namespace UnityEngine.UI
{
	public class Button : Selectable
	{
	}
}
