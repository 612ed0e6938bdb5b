/*
 * Registers each binding with UIBackKeyBindingManager on Awake and removes it on destroy. Execute
 * either sends OnClick to its own object or runs the stored actions. RefleshForButtonBinding
 * caches the panel and widget that Compare later uses to rank bindings by draw order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBackKeyBinding : MonoBehaviour
{
	[NonSerialized]
	public UIButton button;
	[NonSerialized]
	public UIWidget widget;
	[NonSerialized]
	public UIPanel panel;

	/// <summary>
	/// When set, Execute sends OnClick to this object; when clear, it runs actions instead.
	/// </summary>
	public bool buttonBinding;

	[HideInInspector]
	public List<NGUIEventDelegate> actions = new List<NGUIEventDelegate>();

	/// <summary>
	/// UIBackKeyBindingManager監視化へ追加
	/// </summary>
	void Awake()
	{
		UIBackKeyBindingManager.instance.Add(this);
	}

	/// <summary>
	/// バインディングキー監視対象を取り除く
	/// </summary>
	void OnDestroy()
	{
		if (UIBackKeyBindingManager.instance != null)
		{
			UIBackKeyBindingManager.instance.Remove(this);
		}
	}

	/// <summary>
	/// 実行処理
	/// </summary>
	public void Execute()
	{
		// Inactive or disabled bindings do nothing.
		if (!this.gameObject.activeInHierarchy || !this.enabled)
		{
			return;
		}

		if (buttonBinding)
		{
			//button.OnClickによって渡されたコールバック関数の実行
			UICamera.Notify(this.gameObject, "OnClick", null);
		}
		else
		{
			NGUIEventDelegate.Execute(actions);
		}
	}
	

	/// <summary>
	/// Buttonをバインディングにしている場合Panelを更新
	/// </summary>
	public void	RefleshForButtonBinding()
	{
		if (buttonBinding)
		{
			button = GetComponent<UIButton>();
			// Button mode needs a UIButton here with a tweenTarget, and the depth comes from the
			// target's widget rather than this object's.
			widget = this.button.tweenTarget.GetComponent<UIWidget>();
			panel = null;

			panel = widget.panel;
			if (panel == null)
			{
				panel = widget.GetComponentInParent<UIPanel>();
			}
		}
		else
		{
			button = null;
			widget = GetComponent<UIWidget>();

			panel = null;
			// Without a widget, the nearest parent panel is used and the widget depth later counts
			// as 0.
			panel = widget != null ? widget.panel : GetComponentInParent<UIPanel>();
		}
	}

	/// <summary>
	/// Negative means a ranks first. Panels drawn deeper rank first, then deeper widgets, and
	/// bindings without a panel rank last.
	/// </summary>
	public static int Compare(UIBackKeyBinding a, UIBackKeyBinding b)
	{
		if ((a == null) || (b == null))
		{
			throw new System.ArgumentNullException();
		}

		var a_panel = a.panel;
		var b_panel = b.panel;

		// 両方のPanelが存在しない場合は同位
		if ((a_panel == null) && (b_panel == null))
		{
			return 0;
		}

		// 何方かにPanelがなければもう一方は優先順位が上位になる
		if (a_panel == null)
		{
			return 1;
		}
		if (b_panel == null)
		{
			return -1;
		}

		// Panel描画優先順位で比較
		int a_panel_depth = a_panel.depth;
		int b_panel_depth = b_panel.depth;

		// Widget描画優先順位で比較
		int a_widget_depth = a.widget != null ? a.widget.depth : 0;
		int b_widget_depth = b.widget != null ? b.widget.depth : 0;

		// For example, a panel at depth 5 and b at 3 give 3 - 5 = -2, so a ranks before b.
		return (a_panel_depth != b_panel_depth)
				? b_panel_depth - a_panel_depth
				: b_widget_depth - a_widget_depth
				;
	}

	/// <summary>
	///  (:c1 < :c2)
	/// </summary>
	/// <returns>:c1 sortorder < :c2 sortorder</returns>>
	public static bool operator < ( UIBackKeyBinding c1,  UIBackKeyBinding c2)
	{
		// A binding is "less" when it ranks earlier, which means it is drawn deeper.
		return (UIBackKeyBinding.Compare(c1, c2) < 0);
	}

	/// <summary>
	/// (:c1 > :c2)
	/// </summary>
	/// <returns>:c1 sortorder > :c2 sortorder</returns>>
	public static bool operator > ( UIBackKeyBinding c1,  UIBackKeyBinding c2)
	{
		return (UIBackKeyBinding.Compare(c1, c2) > 0);
	}
	/// <summary>
	///  (:c1 <= :c2)
	/// </summary>
	/// <returns>:c1 sortorder <= :c2 sortorder</returns>>
	public static bool operator <= (UIBackKeyBinding c1,  UIBackKeyBinding c2)
	{
		return (UIBackKeyBinding.Compare(c1, c2) <= 0);
	}
	
	/// <summary>
	/// (:c1 >= :c2)
	/// </summary>
	/// <returns>:c1 sortorder >= :c2 sortorder;</returns>
	public static bool operator >= ( UIBackKeyBinding c1,  UIBackKeyBinding c2)
	{
		return (UIBackKeyBinding.Compare(c1, c2) >= 0);
	}
}
