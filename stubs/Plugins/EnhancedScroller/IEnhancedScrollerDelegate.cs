// Stand-in for EnhancedUI.EnhancedScroller.IEnhancedScrollerDelegate (EnhancedScroller plug-in): the data source the scroller asks for cell count, sizes and views.
namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }
}
