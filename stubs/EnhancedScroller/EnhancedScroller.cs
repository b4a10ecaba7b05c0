// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller): a vertical list that asks its
// Delegate for the number of cells and builds every cell with the delegate's GetCellView, laid out
// top-down in a child object named "Container". Cells of a reload are reused by the next reload
// (by their prefab). ScrollPosition is the distance scrolled from the top, kept within the list.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public class EnhancedScroller : MonoBehaviour
	{
		private IEnhancedScrollerDelegate m_Delegate;
		private readonly List<EnhancedScrollerCellView> activeCells = new List<EnhancedScrollerCellView>();
		private readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
		private readonly List<float> cellOffsets = new List<float>();
		private Transform container;
		private float scrollPosition;
		private float totalSize;

		public IEnhancedScrollerDelegate Delegate
		{
			get { return m_Delegate; }
			set { m_Delegate = value; }
		}

		/// <summary>The distance scrolled from the top, between 0 and the height that does not fit.</summary>
		public float ScrollPosition
		{
			get { return scrollPosition; }
			set
			{
				scrollPosition = Mathf.Clamp(value, 0f, ScrollSize);
				Container.localPosition = new Vector3(Container.localPosition.x, scrollPosition, Container.localPosition.z);
			}
		}

		/// <summary>How far the list can scroll: all cells' height less the scroller's own height.</summary>
		public float ScrollSize
		{
			get
			{
				RectTransform rt = transform as RectTransform;
				float view = rt != null ? rt.rect.height : 0f;
				return Mathf.Max(0f, totalSize - view);
			}
		}

		private Transform Container
		{
			get
			{
				if (container == null)
				{
					container = transform.Find("Container");
					if (container == null)
					{
						GameObject go = new GameObject("Container");
						go.transform.SetParent(transform, false);
						container = go.transform;
					}
				}
				return container;
			}
		}

		/// <summary>
		/// Builds the list again from the delegate and scrolls to the given share of the scrollable
		/// height (0: the top).
		/// </summary>
		public void ReloadData(float scrollPositionFactor = 0f)
		{
			foreach (EnhancedScrollerCellView cell in activeCells)
			{
				if (cell == null)
					continue;
				cell.active = false;
				cell.gameObject.SetActive(false);
				recycled.Add(cell);
			}
			activeCells.Clear();
			cellOffsets.Clear();
			totalSize = 0f;
			if (m_Delegate != null)
			{
				int count = m_Delegate.GetNumberOfCells(this);
				for (int i = 0; i < count; i++)
				{
					float size = m_Delegate.GetCellViewSize(this, i);
					EnhancedScrollerCellView cell = m_Delegate.GetCellView(this, i, i);
					if (cell != null)
					{
						cell.dataIndex = i;
						cell.cellIndex = i;
						cell.active = true;
						RectTransform rt = cell.transform as RectTransform;
						if (rt != null)
							rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -totalSize);
						activeCells.Add(cell);
					}
					cellOffsets.Add(totalSize);
					totalSize += size;
				}
			}
			ScrollPosition = scrollPositionFactor * ScrollSize;
		}

		/// <summary>A cell view made from the prefab: a reused one, or a new copy under the container.</summary>
		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			string id = string.IsNullOrEmpty(cellPrefab.cellIdentifier) ? cellPrefab.name : cellPrefab.cellIdentifier;
			recycled.RemoveAll(c => c == null);
			EnhancedScrollerCellView cell = recycled.Find(c => c.cellIdentifier == id);
			if (cell != null)
				recycled.Remove(cell);
			else
			{
				cell = Instantiate(cellPrefab);
				cell.cellIdentifier = id;
				cell.transform.SetParent(Container, false);
			}
			cell.gameObject.SetActive(true);
			return cell;
		}

		/// <summary>The cells of the last reload, top to bottom.</summary>
		public List<EnhancedScrollerCellView> GetActiveCellView()
		{
			activeCells.RemoveAll(c => c == null);
			return new List<EnhancedScrollerCellView>(activeCells);
		}
	}
}
