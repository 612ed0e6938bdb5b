/*
 * Swaps the main texture of a shared material for one loaded from an asset bundle on each onClick,
 * and puts the original back on destroy. The state machine idles in S_WAIT. onClick moves it to
 * S_LOAD, which requests the bundle and moves on to S_CHANGE. S_CHANGE is polled on every Update
 * until loading ends. It then applies the texture, shows success or failure with the path on the
 * label, and returns to S_WAIT.
 */
using UnityEngine;

public class ZendadexNGUISpriteAsset : MonoBehaviour {
	
	public Material m_mat;	//同じくUI用のMaterial指定
	public UISprite m_sprite;
	public UILabel m_label;
	
	SimpleStateMachine	m_sm;						//状態管理
	AssetBundleManager2	m_abm;						//AssetBundle管理用
	int					m_bundle_id;				//バンドルのID
	int					m_test_id;

	Texture2D m_tex_default;

	//このパスはUnityで指定したものです
	string m_file_path = "Data/NGUI/resouse/atlas";
	string m_file_name = "08_labo";
	
	// Use this for initialization
	void Start () {
		//AssetBundle_script
		m_sm = new SimpleStateMachine();
		m_abm = new AssetBundleManager2();
		
		m_sm.Goto(S_START);
	}
	
	void Update () {
		//状態管理
		if( m_sm != null ){
			m_sm.Update();
		}
	}
	
	/****************************************************************************
	 * 各ステート
	 ***************************************************************************/
	
	/*********************************
	 * 初期状態
	 *********************************/
	void S_START( bool bFirst ){
		m_sm.Goto(S_WAIT);
	}

	void S_WAIT( bool bFirst ){
		
	}
	
	void S_LOAD( bool bFirst ){
		/*複数枚に分割したUI用画像のロードリクエスト*/
		m_bundle_id = m_abm.Request( m_file_path,  m_file_name , false, false );
			
		m_sm.Goto(S_CHANGE);
	}
	
	void S_CHANGE( bool bFirst ){
		if( !m_abm.IsLoading() ){
			//デバッグ用
			AssetBundleController cont = AssetBundleController.GetInstance();
			// The label's second line shows the bundle path under the controller's test path, for
			// example Data/NGUI/resouse/atlas/08_labo.
			string access_path = cont.m_testPath  + "\n" +  m_file_path +  "/" +  m_file_name; 
			//画像データを取得
			AssetBundle ab = m_abm.GetAssetBundle( m_bundle_id );

			if(ab != null)
			{
				Texture2D texture2d = ab.mainAsset as Texture2D;
				//現在の貼ってあるテクスチャを読み込み（戻す時に必要）
				if(m_tex_default == null)
				{
					// This is saved only on the first successful load, so later loads never
					// overwrite the original texture that OnDestroy restores.
					m_tex_default = m_mat.mainTexture as Texture2D;
				}
				//指定したモデルのテクスチャを変更
				m_mat.mainTexture = texture2d;
				
				UIAtlas atlas;
				atlas = m_sprite.atlas;
				//一度nullで外してあげてそのあとに代入しないと処理が走らない
				m_sprite.atlas = null;
				m_sprite.atlas = atlas;

				m_label.text = "Load SUCCESS \n" +  access_path;
			}
			else
			{
				m_label.text = "Load FALSE \n" +  access_path;
			}
			m_sm.Goto(S_WAIT);
		}
	}
	/*****************************/
	//解放処理
	void OnDestroy(){
		//戻せなかったらデフォルト設定の値に戻すのぅ
		if(m_tex_default != null)
		{
			m_mat.mainTexture = m_tex_default;
		}
		//これを呼び出さないとメモリリーク起こる
		m_abm.Dispose();
	}

	public void onClick()
	{
		m_label.text = "Texture Load ・・・・・";
		// Clicking again while S_CHANGE is still waiting restarts from S_LOAD and sends a new
		// request.
		m_sm.Goto(S_LOAD);
	}
}
