/*
 * Loads a set of banner textures from asset bundles and serves them by file name, falling back to
 * a general banner. Initialize records the file names once. LoadStart requests every file, shows
 * the loading indicator and sets the state machine to polling. Each frame, _loadWait checks all
 * requests; when none is still loading, _loadComp fills the texture dictionary, hides the
 * indicator, runs the callback and returns to idle.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class MLBannerTextureLoader : MonoBehaviour 
{
	public Texture2D m_GeneralBanner = null;
	/// <summary>
	/// Set by the first Initialize, after which further calls are ignored, so the file list cannot
	/// be replaced afterwards.
	/// </summary>
	private bool m_bInit = false;
	private AssetBundleManager2 m_abm = new AssetBundleManager2();
	private string m_Path = "Data/";
	private System.Action m_CallBack = null;
	private List<BannerLoadStatus> m_ReqFileNameList = new List<BannerLoadStatus>();
	private Dictionary<string, Texture2D> m_BannterList = new Dictionary<string, Texture2D>();

	public class BannerLoadStatus
	{
		public bool m_bFinish = false;
		public string m_FileName = string.Empty;
		/// <summary>
		/// Request handle from AssetBundleManager2. It stays -1 until LoadStart requests the file.
		/// </summary>
		public int m_AbmId = -1;

		public BannerLoadStatus(string i_FileName)
		{
			m_FileName = i_FileName;
		}
	}

	private SimpleStateMachine m_StateMachine = new SimpleStateMachine();
	//---------------------------------------------------------------------------
	private void Start()
	{
	}
	
	//---------------------------------------------------------------------------
	// 更新 / 更新
	//---------------------------------------------------------------------------
	private void Update () 
	{
		if (null != m_StateMachine)
		{
			m_StateMachine.Update();
		}
	}

	//---------------------------------------------------------------------------
	// 初期化 / 初始化
	//---------------------------------------------------------------------------
	public void Initialize(List<string> i_FileNameList)
	{
		if (true == m_bInit)
		{
			return;
		}

		m_Path = "Data/NGUI/resouse/infoBanner/";
		m_ReqFileNameList = new List<BannerLoadStatus>();
		
		if (null != i_FileNameList)
		{
			i_FileNameList.Do((fileName) =>
			                  {
				m_ReqFileNameList.Add(new BannerLoadStatus(fileName));
			});
		}

		m_bInit = true;
	}
	
	//---------------------------------------------------------------------------
	// バナーのロードを開始 / バナーテクスチャーのローディングを開始する
	//---------------------------------------------------------------------------
	public void LoadStart(System.Action i_CallBack = null)
	{
		m_CallBack = i_CallBack;
		_loadBannerTexture();
	}

	//---------------------------------------------------------------------------
	// 指定のテクスチャーを返す
	//---------------------------------------------------------------------------
	public Texture2D GetTexture(string i_Key)
	{
		// Unknown keys, including every lookup made before loading completes, get m_GeneralBanner.
		if (m_BannterList.ContainsKey(i_Key)) 
			return m_BannterList[i_Key];
		return m_GeneralBanner;
	}
	
	//---------------------------------------------------------------------------
	// バナーのローディング
	//---------------------------------------------------------------------------
	private void _loadBannerTexture()
	{
		// ロード前に全て初期化しておく
		m_BannterList = new Dictionary<string, Texture2D>();
		m_ReqFileNameList.Do((status)=>
		{
			// Each request overwrites the status's handle, so a second LoadStart polls only the
			// newest requests.
			status.m_AbmId = m_abm.Request(m_Path, status.m_FileName, false, false);
		});
		
		MLLoading.Show(false);
		m_StateMachine.Goto(_loadWait);
	}
	
	//---------------------------------------------------------------------------
	private void _wait(bool i_bFirst)
	{
	}
	
	//---------------------------------------------------------------------------
	// ロード完了チェック
	//---------------------------------------------------------------------------
	private void _loadWait(bool i_bFirst)
	{
		// Stays true only if no request is still loading. An empty request list therefore
		// completes on the first poll.
		bool bEnd = true;
		m_ReqFileNameList.Do((status)=>
		{
			if(true == m_abm.IsLoading(status.m_AbmId))
			{
				bEnd = false;
			}
		});
		
		if (true == bEnd)
		{
			m_StateMachine.Goto(_loadComp);
		}
	}

	//---------------------------------------------------------------------------
	// ロード終了
	//---------------------------------------------------------------------------
	private void _loadComp(bool i_bFirst)
	{
		MLLoading.Hide(false);
		m_BannterList = new Dictionary<string, Texture2D>();
		
		m_ReqFileNameList.Do((status)=>
		{
			UnityEngine.Object texture2dAsset = m_abm.GetObject(status.m_AbmId);
			// A missing asset maps its file name to m_GeneralBanner, so every requested name has
			// an entry after loading. If a name appears twice, the later result wins.
			if (texture2dAsset != null)
			{
				Texture2D tex = texture2dAsset as Texture2D;
				
				// この文字犬の物があると消して再代入
				if (m_BannterList.ContainsKey(status.m_FileName))
				{
					m_BannterList[status.m_FileName] = tex;
				}
				else
				{
					m_BannterList.Add(status.m_FileName, tex);
				}
			}
			else // 無かった時の対応。
			{
				// この文字犬の物があると消して再代入
				if (m_BannterList.ContainsKey(status.m_FileName))
				{
					m_BannterList[status.m_FileName] = m_GeneralBanner;
				}
				else
				{
					m_BannterList.Add(status.m_FileName, m_GeneralBanner);
				}
			}
		});
		
		// The callback runs before the state returns to _wait, so loading is fully finished when
		// it is called.
		if (null != m_CallBack)
		{
			m_CallBack();
		}
		
		m_StateMachine.Goto(_wait);
	}
}
