/*
 * Replaces the texture of this sprite's atlas material with one loaded from an asset bundle. Start
 * builds a state machine and a bundle manager. The first tick of S_START requests the bundle and
 * parks the machine in S_WAIT. Each click, once the manager is no longer loading, clones the
 * bundle's main asset onto the atlas material. OnDestroy disposes the manager.
 */
using UnityEngine;

public class ZendadexNGUISprite : MonoBehaviour {

	UISprite _sprite;								//UI用のSrpite
	
	SimpleStateMachine	m_sm;						//状態管理
	AssetBundleManager2	m_abm;						//AssetBundle管理用
	int					m_bundle_id;				//バンドルのID

	void Start () {
		_sprite = this.GetComponent<UISprite>();	//UI用Sprite取得

		/*AssetBundle_script*/
		m_sm = new SimpleStateMachine();
		m_abm = new AssetBundleManager2();

		m_sm.Goto(S_START);
	}

	void Update () {
		if( m_sm != null ){
			m_sm.Update();
		}
	}

	/****************************************************************************
	 * 各ステート
	 ***************************************************************************/

	/*********************************
	 * 準備OK
	 *********************************/
	void S_START( bool bFirst ){

		// The request is made only on the first run of this state, so the bundle is asked for just
		// once.
		if( bFirst ){

			/*複数枚に分割したUI用画像のロードリクエスト*/
			m_bundle_id = m_abm.Request( SysDef.ModelType.MAP, "test_map00_texture", false, false );
				
			m_sm.Goto(S_WAIT);
		}
	}

	/*********************************
	 * 待機
	 *********************************/
	void S_WAIT( bool bFirst ){

	}

	/*********************************
	 * メイン
	 *********************************/
	void S_MAIN( bool bFirst ){
		
	}

	void OnClick(){
		//変更する変数
		Material material;
		Texture2D texture2d;
		UIAtlas atlas;	//スプライト１枚ずつのアトラス
		
		atlas = _sprite.atlas;
		material = atlas.spriteMaterial;
		
		if( !m_abm.IsLoading() ){
			//画像データを取得
			AssetBundle ab = m_abm.GetAssetBundle( m_bundle_id );
			if( ab == null ){
				return;
			}
			
			//テクスチャデータを動的に生成で参照渡し
			texture2d = Instantiate( ab.mainAsset ) as Texture2D;
			
			if( texture2d != null ){
				material.mainTexture = texture2d;
			}
			
			atlas.spriteMaterial = material;
		}
	}
	
	void OnDestroy(){
		m_abm.Dispose();
	}
}
