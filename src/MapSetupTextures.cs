/*
 * Loads forty map textures from asset bundles and puts them on the materials of one renderer,
 * using a state machine that is ticked every frame. Start leaves the machine in an empty wait
 * state. GO sends the requests, and the start state then polls until loading ends. The setup state
 * matches each material to a texture by the first two characters of its name, and IsDone reports
 * when the end state is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSetupTextures : MonoBehaviour
{
	private AdvAssetBundleManager m_ab;
	private SimpleStateMachineWaitCnt m_sm;
	public GameObject m_map_only;
	
	public class ITEM
	{
		public string id;
		public int hash;
		public string name;
		
	}
	
	private List<ITEM> m_ablist;
	
	// Use this for initialization
	void Start()
	{
		m_ab = new AdvAssetBundleManager();
		m_sm = new SimpleStateMachineWaitCnt();
		m_ablist = new List<ITEM>();
		
		m_sm.Goto( S_WAITREQUEST, 0 );
	}
	
	// Update is called once per frame
	void Update()
	{
		m_sm.Update();
	}
	
	void OnDestroy()
	{
		if( m_ab != null ) m_ab.Dispose();
	}

	public void GO()
	{
		m_sm.Goto( S_START, 0 );
	}
	
	public bool IsDone()
	{
		return m_sm.CheckState( S_END );
	}
	
	//=============================================================
	
	void S_WAITREQUEST( bool bFirst )
	{
	}
	void S_START( bool bFirst )
	{
		if( bFirst == true ) {
			
			// The bound is inclusive, so the ids run from "00" to "39", which gives forty
			// requests.
			for( int i = 0; i <= 39; i ++ ) {
				ITEM it = new ITEM();
				it.id = i.ToString( "00" );
				it.name = "map00_TEX_" + it.id;
				it.hash = m_ab.Request( SysDef.ModelType.MAP , it.name, false );
				m_ablist.Add( it );
			}
			
			
		} else {
			if( m_ab.IsLoading() == false ) {
				m_sm.Goto( S_SETUP, 0 );
			}
		}
		
	}
	void S_SETUP( bool bFirst )
	{
		if( bFirst == true ) {
			
			foreach( Material m in m_map_only.renderer.materials ) {
				
				ITEM it = m_ablist.Find((ITEM i) => {
				                             // A material named "07_wall" matches the item whose
				                             // id is "07". Names shorter than two characters match
				                             // nothing and are skipped.
				                             return m.name.Length >= 2 && i.id == m.name.Substring(0,2);
				});
				
				if( it == null ) continue;
				
				Texture tex = (Texture)m_ab.GetObject( it.hash );
				if( tex != null ) {
					
					m.SetTexture( "_MainTex", tex );
				}
			}
			

			m_sm.Goto( S_END, 0 );
		}
	}
	void S_END( bool bFirst )
	{
		
	}
}
