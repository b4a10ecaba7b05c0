// Stand-in for EnhancedScroller's IEnhancedScrollerDelegate (EnhancedUI.EnhancedScroller): the
// list controller that tells the scroller how many cells there are, how tall each is, and builds
// each cell view.
namespace EnhancedUI.EnhancedScroller
{
	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}
}
