/// <summary>
/// アイテムの売却ウインドウ用のデータ
/// </summary>
public class ItemPropertyUserWrapForSell<T> where T : IItemPropertyUser
{
	public T item_property_user;//ユーザー所有情報
	public int num;//数
	public ItemPropertyUserWrapForSell(T item_property_user,int num)
	{
		this.item_property_user = item_property_user;
		this.num = num;
	}
	/// <summary>
	/// Reads property_master from the wrapped item on every access rather than caching it, so it
	/// follows that object.
	/// </summary>
	public IItemPropertyMaster item_property
	{
		get{return item_property_user.property_master;}
	}
}
