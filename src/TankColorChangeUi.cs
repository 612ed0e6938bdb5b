/*
 * Lets the user edit the tank's color using a row of palette sprites and red, green and blue
 * sliders. Opening the panel with the top screen as extra data runs Init. Init puts the tank's
 * current color into the first sprite, snapshots every sprite color and syncs the sliders. Slider
 * and palette changes go through SetMyColor, which paints the selected sprite and forwards the
 * color to the top screen, so the model and the pending color follow it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankColorChangeUi : PartyViewUiBase
{
	public UIToggle					fastSelectSprite;
	public List<UISprite>			colorSprites;
	public UILabel[]				colorSliderLabels;
	public UISlider[]			colorSliders;

	/// <summary>
	/// Sprite colors captured at Init with alpha forced to 255; ResetColors copies them back.
	/// </summary>
	private List<Color32> 			defaultColors;
	private int 					colorLength;

	/// <summary>
	/// Second snapshot taken at the same time; Cancel restores from it and selects the first sprite
	/// again.
	/// </summary>
	private List<Color32> 			saveColor;
	private Color32 				myColor;
	/// <summary>
	/// The sprite the sliders edit; while it is null, SetMyColor does nothing.
	/// </summary>
	private UISprite				myPallet;
	private TankDataUtil			util;

	public TankColorChangeTopUi		topUi;


	private void Awake()
	{
		if(m_StateMachine == null)
		{
			m_StateMachine = new SimpleStateMachine();
		}

		m_StateMachine.Goto(_wait);
	}

	// Update is called once per frame
	void Update ()
	{
		if(m_StateMachine != null)
			m_StateMachine.Update();
	}

	/*
	===========================================================================
	*/
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);

		base.StartPanel();
	}

	/*
	===========================================================================
	*/
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);

		base.ShutPanel();
	}

	/*
	===========================================================================
	*/

	/// <summary>
	/// パネルを開く場合の処理
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if(m_ExData!=null && m_ExData is TankColorChangeTopUi)
		{
			topUi = (TankColorChangeTopUi)m_ExData;
			Init();
		}
			
		_endRady();

		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// パネルを閉じる場合にカる処理
	/// </summary>
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// 初期化する
	/// </summary>
	public void Init()
	{
		if(util == null)
		{
			util = TankDataUtil.Instance;
		}

		if(saveColor == null)
		{
			defaultColors = new List<Color32>();
		}
		else
		{
			defaultColors.Clear();
		}

		if(saveColor == null)
		{
			saveColor = new List<Color32>();
		}
		else
		{
			saveColor.Clear();
		}

		// The first sprite always starts with the tank's saved color, so that color is captured in
		// both snapshots below.
		this.myColor = util.ColorConvarter(topUi.myTankData.color);
		colorSprites[0].color = myColor;
		myPallet = colorSprites[0];
		fastSelectSprite.value = true;

		colorLength = colorSprites.Count;
		for (int i = 0; i < colorLength; i++)
		{
			Color32 buff = colorSprites[i].color;
			defaultColors.Add(new Color32(buff.r, buff.g, buff.b, 255));
		}

		for (int i = 0; i < colorLength; i++)
		{
			Color32 buff = colorSprites[i].color;
			saveColor.Add(new Color32(buff.r, buff.g, buff.b, 255));
		}

		this.ColorSliderInit();

		this.SetMyColor();
	}

	/// <summary>
	/// カラー調整画面でキャンセルを押した際の処理
	/// </summary>
	public void Cancel()
	{
		for (int i = 0; i < colorLength; i++)
		{
			colorSprites[i].color = saveColor[i];
		}
	
		fastSelectSprite.value = true;
		myPallet = colorSprites[0];
		myColor = myPallet.color; 
		ColorSliderInit();
	}

	/// <summary>
	/// カラーパレットを初期色に戻す処理
	/// </summary>
	public void	ResetColors()
	{
		for (int i = 0; i < colorLength; i++)
		{
			colorSprites[i].color = defaultColors[i];
		}
		// The selected sprite stays selected; the sliders are reread from its restored color.
		myColor = myPallet.color;
		ColorSliderInit();
	}

	/// <summary>
	/// スライダー用のカラーパレットを選択した場合の処理
	/// </summary>
	/// <param name="sprite">Sprite.</param>
	public void SelectColorPallet(UISprite	sprite)
	{
		myPallet = sprite;
		myColor = sprite.color;
		SetMyColor();
		ColorSliderInit();
	}

	/// <summary>
	/// カラースライダーで赤色を変もしした時の処理
	/// </summary>
	public void	ChangeColorRed( float value)
	{
		// Slider values run from 0 to 1 and the cast truncates: 0.5 gives 127.5, which is stored
		// as 127.
		byte input = (byte)(value * 255.0f);
		myColor.r = input;
		colorSliderLabels[0].text = input.ToString("N0");
		SetMyColor();
	}

	/// <summary>
	/// カラースライダーで緑色を変もしした時の処理
	/// </summary>
	public void	ChangeColorGreen( float value)
	{
		byte input = (byte)(value * 255.0f);
		myColor.g = input;
		colorSliderLabels[1].text = input.ToString("N0");
		SetMyColor();
	}
	/// <summary>
	/// カラースライダーで青色を変もしした時の処理
	/// </summary>
	public void	ChangeColorBule( float value)
	{
		byte input = (byte)(value * 255.0f);
		myColor.b = input;
		colorSliderLabels[2].text = input.ToString("N0");
		SetMyColor();
	}

	/// <summary>
	/// カラースライダーを初期化する
	/// </summary>
	public void ColorSliderInit()
	{
		// Converting Color32 to Color scales each channel into 0..1, the slider range: a red of
		// 128 sets the slider to about 0.502.
		Color buff = myColor;
		colorSliders[0].value = buff.r;
		colorSliderLabels[0].text = myColor.r.ToString("N0");
		colorSliders[1].value = buff.g;
		colorSliderLabels[1].text = myColor.g.ToString("N0");
		colorSliders[2].value = buff.b;
		colorSliderLabels[2].text = myColor.b.ToString("N0");
	}

	/// <summary>
	/// （Private）色の変更と決定
	/// </summary>
	private void SetMyColor()
	{
		if(null == myPallet)
		{
			return;
		}
		
		// topUi.ColorChange also clears any chosen decal, so editing a color replaces a decal
		// choice.
		myPallet.color = myColor;
		topUi.ColorChange(this.myColor);
	}
}
