using UnityEngine;

/// <summary>
/// レイキャストを妨害する.
/// </summary>
public class RayCastBlocker : MonoBehaviour {
/// <summary>
	/// UI開くから30ｍ奥にレイキャストブロックMonobehaviorを生成
	/// </summary>
	public static void Create2()
	{
    // -30mとなっているがフォグで見えないはずだから問題ない
    // 必要ならばカメラを-30付近にまで移動してそれに追従しながらUI描いて
    // 戻すようにすればよいと思います
    RayCastBlocker.Create(-30);
	}

 	void Start () {
		// Collider sized in screen pixels as world units, covering a full-screen area at the
		// placement depth.
		m_collider= gameObject.AddComponent<BoxCollider>();
		// UIエンジンの制限だけで使っているようなので、とりあえず画面全域の大きさでブロックオブジェクトを作る
		m_collider.size= new Vector3(Screen.width,Screen.height,1.0f);
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// インスタンスを取る(シングルトン)
	/// </summary>
	/// <returns>The instance.</returns>
	static GameObject _GetInstance()
	{
		// Lookup is by object name, so any object named "RayCastBlocker" counts as the instance.
		return GameObject.Find("RayCastBlocker");
	}
	
	/// <summary>
	///  インスタンスを作る(シングルトン)
	/// </summary>
	/// <param name="i_z">The z coordinate.</param>
	public static void  Create(float i_z)
	{
		// Only one blocker exists at a time; further calls do nothing.
		if(_GetInstance()!=null)
		{
			return;
		}
		
		// 作る
		GameObject obj = new GameObject("RayCastBlocker");
		
		// 配置する
		obj.transform.position = VectorUtil.Affect_Z(obj.transform.position, i_z);
		obj.AddComponent<RayCastBlocker>();
	}
	
	/// <summary>
	/// 消す(シングルトン)
	/// </summary>
	public static void Erase()
	{
		GameObject instance =_GetInstance();
		if(instance==null)
		{
			return;
		}
		RayCastBlocker rcb = instance.GetComponent<RayCastBlocker>();
		// Destroy is deferred to the end of the frame, so Find can still see it this frame.
		rcb._Erase();
	}
	
	/// <summary>
	/// 自命破棄
	/// </summary>
	void _Erase()
	{
		Destroy(gameObject);
	}
	
	BoxCollider m_collider;
}
