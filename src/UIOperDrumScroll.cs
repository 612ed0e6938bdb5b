/*
 * Lays out a horizontal ring of UI elements around a center slot and rotates it one slot at a time
 * with position and color tweens. _getFromCenterPos derives each element's slot from its list
 * index and m_CenterIndex, so m_CenterIndex alone fixes the layout. Next and Prev move every
 * element one slot left or right, jump the element that falls off one end to the other end, and
 * store the element landing on slot 0 as the new center. m_IsMoving blocks a new move until a
 * tween's finish event clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

/// <summary>
/// オペレーター一覧ドラムスクロールのUI化
/// </summary>
public class UIOperDrumScroll : MonoBehaviour
{
	public int CenterIndex { set { m_CenterIndex = value; } get { return m_CenterIndex; } }
	public bool IsMoving { get { return m_IsMoving; } }
	
	#region JobData
	private Color ActiveColor  = new Color(1f, 1f, 1f);
	private Color DisableColor = new Color(0.5f, 0.5f, 0.5f);

	/// <summary>
	/// Local position of slot 0; slot n sits m_OffsetX * n to its right.
	/// </summary>
	private Vector3 centerPost = new Vector3(-160f, 560f, 0f);
	
	private System.Action m_MoveEndCallBack;
	private int m_CenterIndex;
	private int m_CenterElementNum  = 3;	// 中心を含めた要素の数
	/// <summary>
	/// Leftmost slot; with m_CenterElementNum at 3 the slots run from -2 up to Count - 3.
	/// </summary>
	private int m_DiffFromCenterToLeft = -2;
	public List<GameObject> m_ElementList = new List<GameObject>();
	private bool m_IsMoving;
	private float m_OffsetX = 260f;
	#endregion

	void Start()
	{
	}

	public void Initialize()
	{
		_alignmentElement();
	}

	public GameObject GetCenterGo()
	{
		// Requires a non-empty list and a CenterIndex inside it.
		return m_ElementList[m_CenterIndex];
	}

	public void Destory()
	{
		m_ElementList.Do(elem => {
			Destroy(elem);
		});
		m_ElementList.Clear();
	}

	private void _alignmentElement()
	{
		if(m_ElementList == null)
		{
			return;	
		}
		
		// Places each element at its slot; the center gets depth 3 and ActiveColor, and the others
		// get depth 2 and DisableColor.
		m_ElementList.Do((elem, index) => {
			int num = _getFromCenterPos(index);
			_setDepth(num, elem.GetComponent<UIWidget>());
			if(num == 0)
			{
				elem.GetComponent<UISprite>().color = this.ActiveColor;
			}
			else
			{
				elem.GetComponent<UISprite>().color = this.DisableColor;
			}
			elem.transform.localPosition = new Vector3(centerPost.x + m_OffsetX * num, centerPost.y, centerPost.z);
			return;
		});
	}

	//! 次へ
	public void Next(System.Action i_CallBack)
	{
		// Only stores the callback that _onFinished runs; it does not move the drum.
		m_MoveEndCallBack = i_CallBack;
	}
		
	//! 次へ
	public void Next()
	{
		int centerBuff = 0;
		//移動中ならはじく
		if(m_IsMoving == true)
		{
			return;
		}
		
		m_ElementList.Do( (elem, index) => {
			int centerPos = _getFromCenterPos(index);
			int toPos     = centerPos - 1;
			// The element leaving slot -2 jumps straight to the rightmost slot, Count - 3, with no
			// tween, and keeps its depth and color.
			if(m_DiffFromCenterToLeft > toPos)
			{
				toPos = m_ElementList.Count - m_CenterElementNum;
				elem.transform.localPosition = new Vector3(centerPost.x + m_OffsetX * toPos, centerPost.y, centerPost.z);
			}
			else
			{
				// 位置
				var pos = elem.GetComponent<TweenPosition>();
				_setDepth(toPos, pos.GetComponent<UIWidget>());
				pos.from = elem.transform.localPosition;
				pos.to   = new Vector3(centerPost.x + m_OffsetX * toPos, elem.transform.localPosition.y, elem.transform.localPosition.z);
				pos.tweenFactor = 0;
				pos.onFinished.Clear();
				// Handlers are cleared first, so each tween carries a single _onFinished.
				pos.onFinished.Add(new NGUIEventDelegate.Callback(_onFinished));
				pos.PlayForward();
				m_IsMoving = true;
				
				// カラー
				Color fromColor = _getFromColor(toPos);
				Color toColor   = _getToColor(toPos);
				var colo = elem.GetComponent<TweenColor>();
				colo.from = fromColor;
				colo.to   = toColor;
				colo.tweenFactor = 0;
				colo.PlayForward();
			}
			if(toPos == 0) centerBuff = index;	
		});

		// CenterIndex changes at once, before the tweens finish, so GetCenterGo already returns
		// the new center.
		m_CenterIndex = centerBuff;
	}

		//! 前へ
	public void Prev(System.Action i_CallBack)
	{
		m_MoveEndCallBack = i_CallBack;
	}
		
	//! 前へ
	public void Prev()
	{
		int centerBuff = 0;
		//移動中ならはじく
		if(m_IsMoving == true)
		{
			return;
		}
		
		m_ElementList.Do( (elem, index) => {
			int centerPos = _getFromCenterPos(index);
			int toPos     = centerPos + 1;
			// The element leaving the rightmost slot, Count - 3, jumps to slot -2 with no tween.
			if(m_ElementList.Count - m_CenterElementNum < toPos)
			{
				toPos = m_DiffFromCenterToLeft;
				elem.transform.localPosition = new Vector3(centerPost.x + m_OffsetX * toPos, centerPost.y, centerPost.z);
			}
			else
			{
				// 位置
				var pos = elem.GetComponent<TweenPosition>();
				_setDepth(toPos, pos.GetComponent<UIWidget>());
				pos.from = elem.transform.localPosition;
				pos.to   = new Vector3(centerPost.x + m_OffsetX * toPos, elem.transform.localPosition.y, elem.transform.localPosition.z);
				pos.tweenFactor = 0;
				pos.onFinished.Clear();
				pos.onFinished.Add(new NGUIEventDelegate.Callback(_onFinished));
				pos.PlayForward();
				m_IsMoving = true;
				
				// カラー
				Color fromColor = _getFromColor(toPos);
				Color toColor   = _getToColor(toPos);
				var colo = elem.GetComponent<TweenColor>();
				colo.from = fromColor;
				colo.to   = toColor;
				colo.tweenFactor = 0;
				colo.PlayForward();
			}
			if(toPos == 0) centerBuff = index;	
		});

		m_CenterIndex = centerBuff;
	}
	
	//! 移動完了
	private void _onFinished()
	{
		// Runs once for each tweened element; the first call clears m_IsMoving.
		if(m_MoveEndCallBack != null) m_MoveEndCallBack();
		m_IsMoving  = false;
	}

	private int _getFromCenterPos(int i_index)
	{
		// Example with 6 elements and CenterIndex 2: index 0 gives 4, which is above 3, so it
		// becomes -2. Index 2 gives 6, which becomes 0. Index 5 gives 9, which becomes 3. Slots
		// thus range from -2 to Count - 3.
		int num = i_index + (m_ElementList.Count - m_CenterIndex);
		if(num > m_ElementList.Count)
		{
			num = num - m_ElementList.Count;
		}
		if(num > m_ElementList.Count - m_CenterElementNum)
		{
			num = num - m_ElementList.Count;
		}
		return num;
	}

	private void _setDepth(int i_PosNum, UIWidget i_Wiget)
	{
		if(i_PosNum == 0)
		{
			i_Wiget.depth = 3;
		}
		else
		{
			i_Wiget.depth = 2;
		}
	}
	
	private Color _getFromColor(int i_PosNum)
	{
		Color retColor;
		if(i_PosNum == 0)
		{
			retColor = this.DisableColor;
		}
		else
		{
			retColor = this.DisableColor;
		}
		return retColor;
	}
	
	private Color _getToColor(int i_PosNum)
	{
		Color retColor;
		if(i_PosNum == 0)
		{
			retColor = this.ActiveColor;
		}
		else
		{
			retColor = this.DisableColor;
		}
		return retColor;
	}
}
