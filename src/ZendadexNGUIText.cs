/*
 * Types a line with NGUI's TypewriterEffect at 20 characters per second. It keeps the first
 * UISprite on this object or its children hidden until onFinish shows it. A click during typing
 * completes the text at once. A click afterwards types a longer line with NGUI markup and hides
 * the sprite again.
 */
using UnityEngine;


public class ZendadexNGUIText : MLMonoBehaviour
{
	TypewriterEffect m_writer;
	UISprite m_sp;
	// Use this for initialization
	void Start ()
	{
		m_writer = this.GetComponent<TypewriterEffect>();
		m_writer.charsPerSecond = 20;
		NGUIEventDelegate.Add(m_writer.onFinished,	 onFinish);
		//タイピングを再生する
		m_writer.ResetToWriter("あいうえお");
		m_sp = this.gameObject.GetComponentsInChildren<UISprite>()[0];
		m_sp.enabled = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		if(m_writer.isActive)
		{
			//既に文字列描画中なら...一気に描き終えてしまいます
			m_writer.Finish();
		}
		else
		{
			m_writer.ResetToWriter("あいう [ff0000]か[c]き[/c]く[b]けこ[/b]\nさ[-]し[s]すせ[/s]そ[i]たちつ[/i]\n[u]なに[/u]ぬねの[sub]はひふ[/sub][sup]へほ");
			m_sp.enabled = false;
		}
	}

	void onFinish()
	{
		m_sp.enabled = true;
	}
}
