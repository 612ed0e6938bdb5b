/*
 * On the first Update, adds a MovieClipBehaviour, loads the swf at m_swfurl onto its stage and
 * calls Awake by hand; bDone stops later frames from repeating this.
 */
using UnityEngine;

using pumpkin.swf;
using pumpkin.display;

public class MapUniquePoint : MonoBehaviour
{
	public Shader	m_shader;
	public string	m_swfurl;

	[System.NonSerialized]
	public static UniSwfCustomShaderResourceLoader m_customLoader;
	

	bool	bDone;
	void init()
	{
		if( bDone )
			return;
		
		// The loader is static, so the shader of the first instance to run is used by all later
		// ones.
		if( m_customLoader == null )
		{
			m_customLoader = new UniSwfCustomShaderResourceLoader(m_shader);
		}
		MovieClipBehaviour mapUniquePoint = gameObject.AddComponent<MovieClipBehaviour>();
		
		// マップ中にMovieClipを表示させたいときはこんな感じ
		Stage stage = mapUniquePoint.stage;
		MovieClip mainMC = new MovieClip(m_customLoader, m_swfurl);
		stage.addChild(mainMC); // mainMCをステージに登録しないと表示されないよ
		
		// 描画の大きさが指定できるみたい
		mapUniquePoint.drawScale = new Vector2(1.0f, 1.0f);
		
		// 初期化(これないとswfの画像が読まれない)
		mapUniquePoint.Awake();

		bDone = true;
	}

	// Update is called once per frame
	void Update() {
		init();
	}
}
