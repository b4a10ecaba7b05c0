// Stand-in for EnhancedScroller's EnhancedScrollerCellView (EnhancedUI.EnhancedScroller): the base
// of a list row; the scroller fills in which data row and which cell it shows.
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public class EnhancedScrollerCellView : MonoBehaviour
	{
		/// <summary>Rows made from the same prefab share this identifier and are reused.</summary>
		public string cellIdentifier;
		public int dataIndex;
		public int cellIndex;
		public bool active;
	}
}
