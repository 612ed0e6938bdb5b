/*
 * Keeps a list of back-key bindings and, when the configured key (Escape by default) is pressed
 * and then released while no input has focus and no blocker or loading screen is active, runs the
 * frontmost usable binding. Bindings register through Add and Remove. Execute drops destroyed
 * entries, refreshes and sorts the rest with UIBackKeyBinding.Compare, and picks the first whose
 * panel is active and fully opaque. The shared instance is created lazily as a component on
 * UIRoot.main.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;


public class UIBackKeyBindingManager : MonoBehaviour, IEnumerable<UIBackKeyBinding>
{
	private bool mPress;
	private KeyCode keyCode = KeyCode.Escape;

	private static UIBackKeyBindingManager _instance;
	private List<UIBackKeyBinding> list = new List<UIBackKeyBinding>();

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public static UIBackKeyBindingManager instance
	{
		get
		{
			if (_instance == null)
			{
				// Create returns null when there is no UIRoot.main, so the field stays null and
				// creation is tried again on the next access.
				_instance = Create();
			}

			return _instance;
		}
	}

	private static UIBackKeyBindingManager Create()
	{
		UIRoot root = UIRoot.main;
		if (root == null)
		{
			return null;
		}

		UIBackKeyBindingManager self = root.GetComponent<UIBackKeyBindingManager>();
		if (self == null)
		{
			self = root.gameObject.AddComponent<UIBackKeyBindingManager>();
		}

		return self;
	}
	void Update()
	{
		if (keyCode == KeyCode.None)
		{
			return;
		}

		// UIInput入力フォーカス中は無効
		if (UICamera.inputHasFocus)
		{
			return;
		}
		
		// 通信中、ダウンロード中は無効
		if (InteractionBlocker.active || MLLoading.active)
		{
			return;
		}

		// UI操作中のtouchを一時的にマウスステートにして、戻るボタンを受け付けられるようにする
		UICamera.currentTouch = UICamera.controller;
		UICamera.currentScheme = UICamera.ControlScheme.Mouse;
		UICamera.currentTouch.current = this.gameObject;

		if(Input.GetKeyDown(keyCode))
		{
			this.mPress = true;
		}

		// Requiring a key-down seen by this Update means a release whose press was swallowed by
		// the guards above runs nothing.
		if(Input.GetKeyUp(keyCode) && this.mPress)
		{
			Execute();
			this.mPress = false;
		}

		// Clearing current keeps the borrowed controller touch from pointing at this object
		// outside this check.
		UICamera.currentTouch.current = null;
	}

	public void Add(UIBackKeyBinding target)
	{
		list.Add(target);
	}

	public void Remove(UIBackKeyBinding target)
	{
		list.Remove(target);
	}

	void Execute()
	{
		list = list.Where(e => e != null && e.gameObject != null).ToList();
		list.Do(e => e.RefleshForButtonBinding());
		list.Sort(UIBackKeyBinding.Compare);

		// Alpha must equal exactly 1, so panels mid-fade are skipped; if no binding qualifies, the
		// key press does nothing.
		var target = list.FirstOrDefault(e =>
		{
			var panel = e.panel;
			return panel != null && panel.gameObject.activeInHierarchy && panel.alpha == 1f;
		});

		if (target != null)
		{
			target.Execute();
		}
	}

	public IEnumerator<UIBackKeyBinding> GetEnumerator()
	{
		return this.list.GetEnumerator();
	}
}
