// Stand-in for Enhanced Scroller (EnhancedUI, EnhancedUI.EnhancedScroller) as this project customised it: a looping strip of cell views.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        T[] data = new T[4];
        public int Count;

        public T this[int i]
        {
            get { return data[i]; }
            set { data[i] = value; }
        }

        public void Add(T item)
        {
            if (Count == data.Length)
                Array.Resize(ref data, Count * 2);
            data[Count++] = item;
        }

        public void Clear()
        {
            Count = 0;
        }
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        public EnhancedScroller parentEnhancedScroller;
        internal EnhancedScrollerCellView prefab;

        public virtual void RefreshCellView() { }
    }

    /// <summary>
    /// Shows a window of 2 * centerNumber + 1 cells from the jumped-to data index, wrapping round the
    /// delegate's count; the centre cell is index + centerNumber. The data holds dataNumberMuti copies
    /// of a list, and a drag's DragEndEvent gives the centre cell's number within one copy.
    /// </summary>
    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, linear }

        public int dataNumberMuti = 3;
        public int centerNumber = 2;
        public event Action<int> DragEndEvent;

        int startIndex;
        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
        readonly SmallList<EnhancedScrollerCellView> active = new SmallList<EnhancedScrollerCellView>();

        public IEnhancedScrollerDelegate Delegate { get; set; }

        public SmallList<EnhancedScrollerCellView> activeCellViews
        {
            get { return active; }
        }

        public int NumberOfCells
        {
            get { return Delegate.GetNumberOfCells(this); }
        }

        public void ReloadData()
        {
            Build(startIndex);
        }

        public void RefreshActiveCellViews()
        {
            for (int i = 0; i < active.Count; i++)
                active[i].RefreshCellView();
        }

        public void RefreshActive()
        {
            RefreshActiveCellViews();
        }

        /// <summary>Moves the window to start at dataIndex (the move is immediate whatever the tween),
        /// then calls jumpComplete.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset, bool useSpacing,
            TweenType tweenType, float tweenTime, Action jumpComplete = null)
        {
            Build(dataIndex);
            if (jumpComplete != null)
                jumpComplete();
        }

        /// <summary>Host surface (not in the asset): the player drags the strip by that many cells
        /// (positive brings later cells to the centre); raises DragEndEvent when it stops.</summary>
        public void Drag(int cells)
        {
            Build(startIndex + cells);
            DragEnd();
        }

        /// <summary>A recycled cell made from this prefab, else a new copy of it.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = recycled.Find(c => c.prefab == cellPrefab);
            if (cell != null)
                recycled.Remove(cell);
            else
            {
                cell = ((GameObject)Instantiate(cellPrefab.gameObject)).GetComponent<EnhancedScrollerCellView>();
                cell.prefab = cellPrefab;
            }
            cell.transform.SetParent(transform);
            cell.gameObject.SetActive(true);
            return cell;
        }

        void Build(int start)
        {
            for (int i = 0; i < active.Count; i++)
            {
                active[i].gameObject.SetActive(false);
                active[i].name = "RecycledCell";
                recycled.Add(active[i]);
            }
            active.Clear();
            int n = NumberOfCells;
            startIndex = n > 0 ? ((start % n) + n) % n : 0;
            for (int k = 0; n > 0 && k <= 2 * centerNumber; k++)
            {
                int d = (startIndex + k) % n;
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, d, k);
                cell.dataIndex = d;
                active.Add(cell);
            }
        }

        void DragEnd()
        {
            int n = NumberOfCells;
            int copy = n / dataNumberMuti;
            if (copy > 0 && DragEndEvent != null)
                DragEndEvent((startIndex + centerNumber) % n % copy);
        }
    }
}
