/****************************************
 * 
 * 画面全体の操作を無効化するコンポーネント
 * 
 * Start() / End() で単純なブロックの開始と解除、
 * StartForNested() / EndForNested() で種類ごとのカウンタによる
 * ネストされたブロックの開始と解除を行う。
 * ブロックフラグが立っているか、カウンタの合計が0でなければ操作無効。
 * 
 * モーダルウィンドウ（通信中）にしたいときは
 * InteractionBlocker.NestSaveAndCancel();
 * でネスト全てを退避し、全カウントを0にする。
 * 
 * ロードし終わったら
 * InteractionBlocker.NestReproduce();
 * でネスト全てを戻して、再描画する。
 * 
 ****************************************/


using System.Collections.Generic;
using System;
using UnityEngine;
using UniLinq;

public class InteractionBlocker : MonoBehaviour
{
	private const string PrefabPath = "Prefabs/Common/NGUI/InteractionBlockerObject";

	private static InteractionBlocker _instance;

	/// <summary>
	/// コンポーネント取得
	/// </summary>
	private static InteractionBlocker instance
	{
		get
		{
			if (_instance == null)
			{
				Create();
			}

			return _instance;
		}
	}

	/// <summary>
	/// 表示中かどうか
	/// </summary>
	public static bool active
	{
		// Reads _instance rather than instance, so asking whether it is shown never creates the
		// prefab.
		get { return _instance != null ? _instance.gameObject.activeSelf : false; }
	}

	/// <summary>
	/// デバッグ用にプレハブの参照点を表示（左上の丸い画像）
	/// </summary>
	[SerializeField] bool messageForDebug;

	//--------------------------------------------------------
	/// 基本使用メソッド
	/// ボタンを無効化← Start()
	/// ボタンを有効化← End()


	/// <summary>
	/// インスタンスを生成する
	/// </summary>
	public static void Create()
	{
		GameObject prefab = Resources.Load<GameObject>(PrefabPath);

		// StaticUIRoot.instance creates the persistent UI root on first use if needed, so the
		// blocker lives under it.
		GameObject go = NGUITools.AddChild(StaticUIRoot.instance.gameObject, prefab);
		go.transform.parent = StaticUIRoot.instance.transform;
		// UIレイヤー
		go.layer = 5;
		
		_instance = go.GetComponent<InteractionBlocker>();
		_instance.messageForDebug = false;
		// messageForDebug is forced false just above, so the debug sprite child starts hidden.
		_instance.GetComponentInChildren<UISprite>().gameObject.SetActive(_instance.messageForDebug);

		_instance.gameObject.SetActive(false);
		
		// ネストのキーごとにカウンタを用意する
		Enum.GetValues(typeof(Type)).Cast<Type>().Do(e => { _instance.counter.Add(e, 0); } ) ;
	}


	/// <summary>
	/// Startでブロック一時開始。
	/// 二重リクエストしても、ブロック開始時に二重でブロックされないよう、
	/// すでにブロック開始していたら、ブロックの弊害起こさない。
	/// </summary>
	public static void Start()
	{
		// After Quit sets error, blocking calls return early until Reset clears it.
		if (instance.error)
		{
			return ;
		}
		
		// The flag does not stack, so two Start calls are undone by a single End.
		if (instance.blockFlag == false)
		{
			instance.blockFlag = true;
			Reflesh();
		}
	}

	/// <summary>
	/// ネストされていないブロックの解除
	/// </summary>
	public static void End()
	{
		if (instance.error)
		{
			return ;
		}
		
		if (instance.blockFlag)
		{
			instance.blockFlag = false;
			Reflesh();
		}
	}

	/// <summary>
	/// ブロックの開始と解除をフラグで切り替える
	/// </summary>
	public static void Set(bool isBlock)
	{
		(isBlock ? (Action)Start : (Action)End)();
	}

	/// <summary>
	/// ネストされているブロックの開始
	/// </summary>
	public static void StartForNested(Type type = Type.Default)
	{
		if (instance.error)
		{
			return ;
		}
		
		// Nested counts stack per type: two StartForNested(Modal) need two EndForNested(Modal)
		// before Modal returns to zero.
		instance.counter[type]++;

		Reflesh();
	}

	/// <summary>
	/// ネストされているブロックの解除
	/// </summary>
	public static void EndForNested(Type type = Type.Default)
	{
		if (instance.error)
		{
			return ;
		}

		// The count can go below zero here, and Reflesh looks only at the sum: Default at -1 and
		// Modal at 1 total 0, which unblocks.
		instance.counter[type]--;
		
		Reflesh();
	}

	public static void EndForNestedIfEnable(Type type = Type.Default)
	{
		if (instance.error)
		{
			return;
		}
		
		// カウンタが0以下なら何もしない
		if(instance.counter[type] <= 0 ){
			return;
		}

		instance.counter[type]--;
		
		Reflesh();
	}

	///
	private static void Reflesh()
	{
		// The same test that shows the blocker also turns UniSwf buttons off, so both switch
		// together.
		if ( instance.blockFlag || instance.counter.Values.Sum() != 0)
		{
			instance.gameObject.SetActive(true);
			UniSwf.SetButtonActive(false);		
		}
		else if (!instance.blockFlag && instance.counter.Values.Sum() == 0)
		{
			instance.gameObject.SetActive(false);
			UniSwf.SetButtonActive(true);
		}
	}
	
	/// <summary>
	/// ブロック機能を使えない状態にする
	/// </summary>
	public static void Quit()
	{
		// Quit and Reset rebuild the counters the same way and differ only in the error flag they
		// leave behind.
		instance.error = true;
		instance.blockFlag = false;
		instance.counter.Clear();
		Enum.GetValues(typeof(Type)).Cast<Type>().Do(e => { instance.counter.Add(e,0); } ) ;
		Reflesh();
	}
	
	/// <summary>
	/// 初期状態に戻す
	/// </summary>
	public static void Reset()
	{
		instance.error = false;
		
		instance.blockFlag = false;
		instance.counter.Clear();
		Enum.GetValues(typeof(Type)).Cast<Type>().Do(e => { instance.counter.Add(e,0); } ) ;
		Reflesh();
	}
	
	
	/// <summary>
	/// 現状のkeyを保持しつつ、すべてを0にする
	/// </summary>
	public static void NestCancel()
	{
		// A fresh dictionary with the same keys at zero replaces the old one, which counterBuffer
		// may still hold a copy of.
		Dictionary<Type, int> newCounter = new Dictionary<Type, int>();
		
		instance.counter.Do( count => {
			newCounter.Add( count.Key, 0 );
			
		} );
		
		instance.counter = newCounter;
		
		Reflesh();
	}


	/// <summary>
	/// ネストの数の確認用
	/// </summary>
	public static void DumpNest()
	{
		instance.counter.Do( count => {
		});
	}


	private Dictionary< Type, int > counter = new Dictionary<Type, int>();
	private Dictionary< Type, int > counterBuffer = new Dictionary<Type, int>();

	// 使用メソッド　

	public static void NestSaveAndCancel( )
	{
		instance._nestSaveAndCancel();
	}

	public static void NestReproduce( )
	{
		instance._nestReprroduce();
	}

	// フラグ
	bool m_bSaveNest 	= false;

	// 実装メソッド
	void _nestSaveAndCancel( )
	{
		// 退避したことにしておく
		m_bSaveNest 	= true;
		
		// 退避
		counterBuffer = new Dictionary<Type, int>();
		
		// The counts are copied into the snapshot before NestCancel zeroes them.
		instance.counter.Do( keyVel => {
			
			counterBuffer.Add( keyVel.Key, keyVel.Value );
		});

		NestCancel();
	}
	
	void _nestReprroduce()
	{
		// Without a prior save this does nothing, and the flag is cleared below, so a second call
		// cannot add the counts twice.
		if( !m_bSaveNest )
		{
			return;
		}
		
		counterBuffer.Do( keyVel => {
			if( instance.counter.ContainsKey(keyVel.Key ) )
			{
				// Saved counts are added to the current ones, so nests started meanwhile remain:
				// Modal saved at 2, plus one StartForNested(Modal) during the modal, gives 3.
				instance.counter[keyVel.Key] = instance.counter[keyVel.Key] + keyVel.Value;
			}
		
		});
		
		// 復元済み
		m_bSaveNest 	= false;
		
		Reflesh();
	}

	//--------------------------------------------------------------------------------

	//ブロック状態を表すフラグ
	private bool blockFlag { get; set; }
	private bool error { get; set; }

	/// ネストのキーの種類
	public enum Type
	{
		/// どんな場面でも使用される 
		Default,

		/// モーダルで使用される
		Modal,

		/// パネルマネージャーで使用される
		PanelManager,

		/// シーン切りかえで使用される
		SceneChange,
	}
}
