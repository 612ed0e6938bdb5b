/// <summary>
/// Holds one list item's selection flag and links it to a UI element. Writing select stores
/// nothing: if the value differs, it calls NoticeSelectChangeToParent, ignores the result, and
/// leaves it to the owner to flip trueselect. trueselect stores the flag and pushes it to the
/// element together with singleSelect. SetElement binds an element and syncs it at once.
/// </summary>
public abstract class CategoryItemElementData
{
	private bool _select = false;

	//カプセリング
	public bool select
	{
		get { return _select; }
		set
		{
			if (_select != value)
			{
				NoticeSelectChangeToParent();
			}
		}
	}

	public bool trueselect
	{
		get { return _select; }
		set
		{         
			if (_select != value)
			{
				_select = value;
				if (element != null)
					element.RefleshSelect(_select, this.singleSelect);
			}
		}
	}

	public virtual bool singleSelect
	{
		get
		{ 
			return true;
		}
	}

	/// <summary>
	/// 紐付けられるエレメントゲームオブジェクト
	/// </summary>
	public ICategoryItemElement element { private set; get; }

	/// <summary>
	/// 選択状態が変更された場合、親に通知する
	/// 実際に選択状態が変えられるかは親オブジェクトで判断
	/// </summary>
	protected abstract bool NoticeSelectChangeToParent();

	/// <summary>
	/// アイテム情報を継承したオブジェクトを返す
	/// 大半の場合は IItemPropertyMasterを実装したオブジェクトが返ってくると思う
	/// </summary>
	public virtual IItemPropertyMaster itemProperty
	{
		get
		{
			return null;
		}
	}

	/// <summary>
	/// 紐付けられるエレメントオブジェクトをセットする
	/// </summary>
	/// <param name="element"></param>
	public void SetElement(ICategoryItemElement element)
	{
		this.element = element;
		if (this.element != null)
		{
			this.element.SetElementData(this);
			this.element.RefleshSelect(_select, this.singleSelect);
		}
	}
}
