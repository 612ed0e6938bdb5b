/*
 * Sorts shop items into one list per category and keeps track of which items are selected. The
 * constructor adds an empty list for every ItemCategory value. Initialize fills and optionally
 * sorts those lists. GetItem pages through a single category. Selected applies the single-select
 * or multi-select rules that the elements call into, and the select flags live on the elements
 * themselves.
 */
using System.Collections.Generic;
using UniLinq;
using System;

public class CategoryItemData<T> where T : CategoryItemElementData
{
	/// <summary>
	/// Keyed by the int value of each ItemCategory; every key exists from construction onward.
	/// </summary>
	public Dictionary<int, List<T>> container;

	/// <summary>
	/// Cap on selections in multi-select mode only; Selected checks it.
	/// </summary>
	public int selectMax = 30;

	private CategoryItemList<T> parent;

	public CategoryItemData(CategoryItemList<T> parent)
	{
		this.parent = parent;
		container = new Dictionary<int, List<T>>();
		Enum.GetValues(typeof(ItemCategory)).Cast<ItemCategory>().AsSafeEnumerable().Do(e => container.Add((int)e, new List<T>()));
	}

	private bool _singleSelect = true;
	public bool singleSelect
	{
		// Any assignment, even of the current value, clears every selection through trueselect.
		set
		{
			_singleSelect = value;
			GetSelected().Do(e => e.trueselect = false);
		}
		get
		{
			return _singleSelect;
		}
	}

	/// <summary>
	/// カテゴリ毎にデータを振り分けコンテナに格納します
	/// </summary>
	public void Initialize(IEnumerable<T> items, Func<T, int> keySelector = null)
	{
		// Lists are cleared and refilled in place, so existing references to them stay valid.
		// Items whose shop category is not an ItemCategory value are dropped.
		container.Values.Do(e => e.Clear());
		foreach (var item in items)
		{
			var key = item.itemProperty.GetShopCategory();
			if (container.ContainsKey(key))
			{
				container[key].Add(item);
			}
		}

		// 引数が指定されていれば、keySelectorでソートする
		if (null != keySelector)
		{
			container.Values.Do(e =>
			{
				// OrderBy is a stable sort, so items with equal keys keep the order they arrived
				// in.
				var sorted = e.OrderBy(keySelector).ToList();
				e.Clear();
				e.AddRange(sorted);
			});
		}
	}

	/// <summary>
	/// カテゴリを指定して アイテムを取得
	/// </summary>
	/// <param name="category"></param>
	/// <param name="number"></param>
	/// <param name="offset"></param>
	/// <returns></returns>
	public IEnumerable<T> GetItem(int category, int number = int.MaxValue, int offset = 0)
	{
		if (container.ContainsKey(category))
		{
			// Lazy page. For example, offset 20 with number 10 yields items 20 to 29, and it
			// reflects later changes to the list.
			return container[category].Skip(offset).Take(number);
		}
		else
		{
			return Enumerable.Empty<T>();
		}
	}

	/// <summary>
	/// カテゴリ内のitem数を取得
	/// </summary>
	/// <param name="category"></param>
	/// <returns></returns>
	public int GetCategoryNumber(int category, int eqTypeNumber)
	{
		if (container.ContainsKey(category))
		{
			// Counts only the items in the category whose eq type number matches, not the whole
			// list.
			return container[category].Count(e => e.itemProperty.GetEqTypeNumber() == eqTypeNumber);     
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// 選択された時
	/// </summary>
	/// <param name="item"></param>
	public bool Selected(CategoryItemElementData elementData)
	{
		if (this.singleSelect)
		{
			// The array is a snapshot of the selections taken before anything is changed.
			var tmpList = this.GetSelected().ToArray();
			tmpList.Where(e => e != elementData).Do(e => e.trueselect = false);
			elementData.trueselect = !elementData.trueselect;
			return true;
		}
		else
		{
			var tmpList = this.GetSelected().ToArray();
			// Deselecting is always allowed. Selecting one more is refused once the count reaches
			// selectMax, so with 30 already selected a new pick shows the alert and returns false.
			if (!elementData.trueselect && tmpList.Length >= this.selectMax)
			{
				int displayNum = this.selectMax + 1; // 0〜始まりだが、人間的には始まりで数えているため、+1 する
				parent.modalManagerForGeneral.Alert("一度に" + displayNum + "個以上の選択はできません。");
				return false;
			}
			else
			{
				elementData.trueselect = !elementData.trueselect;
				return true;
			}
		}
	}

	/// <summary>
	/// リストから削除する
	/// </summary>
	/// <param name="removeList"></param>
	public void Remove(IEnumerable<T> removeList)
	{
		// Each item is looked up by its shop category. That key must exist in the container,
		// otherwise the Dictionary indexer throws KeyNotFoundException.
		removeList.Do(e => container[e.itemProperty.GetShopCategory()].Remove(e));
	}

	/// <summary>
	/// 選択されたアイテムのリストを返す
	/// </summary>
	/// <returns></returns>
	public IEnumerable<T> GetSelected()
	{
		// Lazy: each enumeration rescans every category.
		return container.Values.SelectMany(e => e).Where(e => e.select);
	}

	/// <summary>
	/// 全て未選択にする
	/// </summary>
	public void AllNonSelected()
	{
		GetSelected().Do(e => e.trueselect = false);
	}
}
