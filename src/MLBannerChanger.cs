/*
 * Cross-fades between two banner textures, A and B, by playing their tweens in opposite
 * directions. StartDisplay shows a texture on A and hides B. Each ChangeDisplay puts the new
 * texture into the hidden banner, plays the swap and flips the current banner. The stored callback
 * runs when the forward tween ends.
 */
using System;
using UnityEngine;

public class MLBannerChanger : MonoBehaviour
{
	public UITexture m_BannerA = null; // バナー用テクスチャ
	public UITexture m_BannerB = null; // バナー用テクスチャ
	public MLTweenPlayer m_TweenA = null;
	public MLTweenPlayer m_TweenB = null;
	/// <summary>
	/// Banner currently shown. It flips as soon as a swap starts, not when the swap ends.
	/// </summary>
	private BannerNumber m_BannerNumber = BannerNumber.A;
	private System.Action m_CallBack = null;

	public enum BannerNumber
	{
		A = 0,
		B,
	}

	/// <summary>
	/// 開始演出
	/// </summary>
	//---------------------------------------------------------------------------
	public void StartDisplay(Texture2D i_Texture)
	{
		m_BannerA.mainTexture = i_Texture;
		m_BannerNumber = BannerNumber.A;
		// バナーテクスチャAを表示
		m_BannerA.alpha = 1.0f;
		// バナーテクスチャBを非表示
		m_BannerB.alpha = 0.0f;
	}
	
	/// <summary>
	/// 入れ替え演出
	/// </summary>
	//---------------------------------------------------------------------------
	public void ChangeDisplay(Texture2D i_Texture, Action i_Action = null)
	{
		// Replaced on every call, so only the latest callback runs. Only the forward tween reports
		// completion.
		m_CallBack = i_Action;
		// A→Bのアニメを再生
		if (BannerNumber.A == m_BannerNumber)
		{
			m_BannerB.mainTexture = i_Texture;
			m_TweenA.PlayReverse(null);
			m_TweenB.PlayForward(_tweenFinished);
		}
		// B→Aのアニメを再生
		else
		{
			m_BannerA.mainTexture = i_Texture;
			m_TweenA.PlayForward(_tweenFinished);
			m_TweenB.PlayReverse(null);
		}

		_ChangeBannerNumber();
	}

	/// <summary>
	/// バナーNo.の取得
	/// </summary>
	public BannerNumber GetDisplayNumber()
	{
		return m_BannerNumber;
	}

	/// <summary>
	/// バナーNo.を入れ替え
	/// </summary>
	//---------------------------------------------------------------------------
	private void _ChangeBannerNumber()
	{
		if (BannerNumber.A == m_BannerNumber)
		{
			m_BannerNumber = BannerNumber.B;
		}
		else
		{
			m_BannerNumber = BannerNumber.A;
		}
	}

	/// <summary>
	/// Tween終了時のコールバック
	/// </summary>
	//---------------------------------------------------------------------------
	private void _tweenFinished()
	{
		if (null != m_CallBack)
		{
			m_CallBack();
		}
	}
}
