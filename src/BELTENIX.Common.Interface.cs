/*
 * Declares shared contracts and enumerations for UI lists, formation dragging, item data,
 * MovieClip access, easing, error handling and squad slots. The item interfaces are read-only
 * views: the user view exposes a master record and adds per-user fields on top of it. The file
 * holds declarations only, with no behavior or shared state.
 */
using UnityEngine;
using pumpkin.display;

#region UI表示関連
/// <summary>
/// Category item element用のインターフェイス
/// インターフェイスを継承した場合は必ずgameObjectを返すこと
/// </summary>
public interface ICategoryItemElement
{
	GameObject gameObject { get; }
	CategoryItemElementData elementData { get; set; }
	void SetElementData (CategoryItemElementData data);
	/// <summary>
	/// Receives both the new selection state and a flag for single-select mode, so one
	/// implementation can render either list mode.
	/// </summary>
	void RefleshSelect (bool select,bool singleSelectMode);
}
#endregion


#region ダンジョンチャレンジ画面:編成
/// <summary>
/// 編成の親用インターフェイス
/// </summary>
public interface IDungeonGetOnOffDragParentElement
{
	// ダンジョンの親
	UIDragFitParent dragFitParentElement { get;}
	// ドラッグ用のフィールドタイプ
	DungeonGetOnOff.DragFieldType fieldType { get; }
}
#endregion

#region アイテムプロパティ
/// <summary>
/// Item property master のためのインターフェイス
/// </summary>
public interface IItemPropertyMaster
{
	string item_id { get; }
	string name { get; }
	int type { get; }
	int kind { get; }
	int rarity { get; }
	/// <summary>
	/// Typed as int rather than bool, so implementers and callers must agree on the integer
	/// encoding.
	/// </summary>
	int is_disposable { get; }
	int gold_price { get; }
	int mt_price { get; }
	int sale_price { get; }
	int table_type { get; }
	string icon { get; }
}
/// <summary>
/// Item property user (マスター & ユーザーアイテム)の
/// インターフェイス
/// </summary>
public interface IItemPropertyUser
{
	/// <summary>
	/// Exposes the master record and repeats its fields, adding a user item id, a count and a
	/// protect flag.
	/// </summary>
	IItemPropertyMaster property_master { get; }
	long user_item_id { get; }
	int num { get; }
	string item_id { get; }
	string name { get; }
	int type { get; }
	int kind { get; }
	int rarity { get; }
	int is_disposable { get; }
	int gold_price { get; }
	int mt_price { get; }
	int sale_price { get; }
	int table_type { get; }
	string icon { get; }
	int is_protect { get; }
}

/// <summary>
/// アイテムユーザー用の複数インスタンス保持レスポンスパーツ
/// </summary>
public interface IItemPropertyUserResponse
{
	/// <summary>
	/// Each array holds one kind of user-owned item, so a single response can carry several kinds
	/// at once.
	/// </summary>
	NR_parts_user_character_weapon[] user_character_weapon { get; }
	NR_parts_user_character_armor[] user_character_armor { get; }
	NR_parts_user_tank_base[] user_tank_base { get; }
	NR_parts_user_tank_parts[] user_tank_parts { get; }
	NR_parts_user_tank_other[] user_tank_other { get; }
	NR_parts_user_tank_shell[] user_tank_shell { get; }
	NR_parts_user_tool[] user_tool { get; }
}
#endregion


#region MovieClip関係
public interface IMovieClipWrap
{
	MovieClip instance { get; }
}
#endregion


public enum ItemCategory
{
	/// <summary>
	/// Values are explicit and out of declaration order (Animal is 2 but listed after Tank at 3),
	/// so integer casts depend on these numbers, not on position.
	/// </summary>
	Chara 		= 1,
	Tank 		= 3,
	Animal 		= 2,
	CharaItem 	= 4,
	TankItem 	= 5,
	Material	= 6,
}

public enum EasingType
{
	/// <summary>
	/// UNKNOWN gets the implicit value 0, so a default EasingType is UNKNOWN.
	/// </summary>
	UNKNOWN,
	LINEAR,
	SWING,
	EASEINQUAD,
	EASEOUTQUAD,
	EASEINOUTQUAD,
	EASEINCUBIC,
	EASEOUTCUBIC,
	EASEINOUTCUBIC,
	EASEINQUART,
	EASEOUTQUART,
	EASEINOUTQUART,
	EASEINQUINT,
	EASEOUTQUINT,
	EASEINOUTQUINT,
	EASEINEXPO,
	EASEOUTEXPO,
	EASEINOUTEXPO,
	EASEINSINE,
	EASEOUTSINE,
	EASEINOUTSINE,
	EASEINCIRC,
	EASEOUTCIRC,
	EASEINOUTCIRC,
	EASEINELASTIC,
	EASEOUTELASTIC,
	EASEINOUTELASTIC,
	EASEINBACK,
	EASEOUTBACK,
	EASEINOUTBACK,
	EASEINBOUNCE,
	EASEOUTBOUNCE,
	EASEINOUTBOUNCE,
}

public enum ErrorConduct
{
	/// <summary>
	/// Explicit values pin each conduct to a fixed integer.
	/// </summary>
	APP_QUIT = 0,
	GO_TITLE = 1,
}

//分隊編成と機体交換で使う列挙型
public enum MEMBERTYPE
{
	/// <summary>
	/// Implicit values run 0 to 3 in declaration order, so reordering the members changes each
	/// slot's integer.
	/// </summary>
	LEADER,		// 隊長
	MEMBER1,	// 隊員
	MEMBER2,	// 隊員
	HELPER,		// 加勢機
}
