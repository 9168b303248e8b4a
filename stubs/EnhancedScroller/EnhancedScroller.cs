// Stand-in for the EnhancedScroller library: a list that asks its delegate for the cells and lays
// them under itself, reusing the cells it made before.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        internal EnhancedScrollerCellView prefab;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        readonly List<EnhancedScrollerCellView> _active = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> _recycled = new List<EnhancedScrollerCellView>();
        public IEnhancedScrollerDelegate Delegate { get; set; }

        public void ReloadData()
        {
            foreach (EnhancedScrollerCellView cell in _active)
            {
                cell.gameObject.SetActive(false);
                _recycled.Add(cell);
            }
            _active.Clear();
            int count = Delegate.GetNumberOfCells(this);
            // This stub makes a view for every cell at once, with cell index equal to data index,
            // and never asks for sizes; EnhancedScroller itself creates only the cells in view.
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                cell.dataIndex = i;
                cell.transform.SetParent(transform, false);
                cell.gameObject.SetActive(true);
                _active.Add(cell);
            }
        }

        /// <summary>Scrolling only moves what is drawn, and nothing is drawn here.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true) { }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = _recycled.Find(c => c.prefab == cellPrefab);
            if (cell != null)
            {
                _recycled.Remove(cell);
                return cell;
            }
            cell = Instantiate(cellPrefab);
            cell.prefab = cellPrefab;
            return cell;
        }
    }
}
