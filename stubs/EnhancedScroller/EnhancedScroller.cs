// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller) and its demo cell (EnhancedScrollerDemos): ReloadData
// asks the Delegate for the row count, sizes and cell views; GetCellView reuses a hidden cell or instantiates the
// prefab under the scroller; ClearAll hides the rows; JumpToDataIndex scrolls to a row.
using System.Collections.Generic;
using System.Linq;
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
	}

	public class EnhancedScroller : MonoBehaviour
	{
		public enum TweenType { immediate, linear }

		public IEnhancedScrollerDelegate Delegate;
		public float ScrollPosition;
		List<float> sizes = new List<float>();
		List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();

		public void ClearAll()
		{
			foreach (var cell in cells.Where(c => c)) cell.gameObject.SetActive(false);
		}

		public void ReloadData()
		{
			ClearAll();
			int count = Delegate.GetNumberOfCells(this);
			sizes = Enumerable.Range(0, count).Select(i => Delegate.GetCellViewSize(this, i)).ToList();
			for (int i = 0; i < count; i++)
			{
				var cell = Delegate.GetCellView(this, i, i);
				cell.dataIndex = i;
				cell.name = "Cell" + i;
				// Re-parenting puts the row last, so the rows stand in data order.
				cell.transform.SetParent(null, false);
				cell.transform.SetParent(transform, false);
				cell.transform.localPosition = new Vector3(0, -sizes.Take(i).Sum(), 0);
			}
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			var cell = cells.FirstOrDefault(c => c && !c.gameObject.activeSelf);
			if (cell == null)
			{
				cell = Instantiate(cellPrefab);
				cell.transform.SetParent(transform, false);
				cells.Add(cell);
			}
			cell.gameObject.SetActive(true);
			return cell;
		}

		public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0f)
		{
			ScrollPosition = sizes.Take(dataIndex).Sum();
			Debug.Log("[scroller] row " + dataIndex);
		}
	}
}

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
	public class CellView : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
	{
	}
}
