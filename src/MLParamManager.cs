/// <summary>
/// メインのシステムの内部処理
/// ステータス、キャラ、戦車・・全般
/// 
/// システムの更新はここから
/// </summary>
public class MLParamManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set by Create; holds the single instance it adds.
	/// </summary>
	private static MLParamManager V = null;
	
	/// <summary>
	/// Global.staticObject must already exist, because the new object is parented under it.
	/// </summary>
	public static void Create()
	{
		var go = new UnityEngine.GameObject("MLParamManager");
		
		go.transform.parent = Global.staticObject.transform;
		V = go.AddComponent<MLParamManager>();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		// A nonzero mask triggers one cache rebuild, then is cleared so later frames skip it until
		// set again.
		if(MLUserData.MASKUSERTBL != 0)
		{
			//HP-SPのキャッシュ更新
			MLMaxHpSp.Update();
			
			MLUserData.MASKUSERTBL = 0;
		}
	}
}
