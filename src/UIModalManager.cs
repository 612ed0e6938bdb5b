/*
 * Keeps the list of open modals. Opening reactivates a modal object or instantiates a copy of a
 * prefab, gives it a copy of the black background, and renumbers its panels to sit above the open
 * modal whose root panel is deepest. Closing removes the modal from the list, then either destroys
 * an instance it created or destroys its background and hides a reused one.
 */
using UniLinq;
using UnityEngine;

public class UIModalManager : MonoBehaviour, UIModal.IManager
{
	public static float TweenAlphaDuration = 0.4f;
	public    int                 depth   = 100;
	public    System.Collections.Generic.List<UIModal> modals;
	[SerializeField]
	GameObject black;

	void UIModal.IManager.Close(UIModal modal)
	{
		if (modal == null)
		{
			return;
		}
		// The modal is skipped when IsHierarchy fails for its object.
		if (!modal.gameObject.IsHierarchy())
		{
			return;
		}

		modals.Remove(modal);
		if (modal.isCreate)
		{
			UnityEngine.Object.Destroy(modal.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(modal.background);
			modal.gameObject.SetActive(false);
		}
	}

	void Awake()
	{
		// Hides the panels of modals assigned in the inspector until they are opened.
		modals.NotNull().Select(e=> e.panel).NotNull().Do(e => e.enabled = false);
	}

	public UIModal Open(UIModal modal)
	{
		return CreateModal(modal);
	}

	public T Open<T>(UIModal prefab) where T : UIModalPassingData
	{
		UIModal modal = CreateModal(prefab);
		if (modal == null)
		{
			return null;
		}
		var     ret   = modal.GetComponent<T>();
		// Asserts when the opened modal lacks a T component.
		AppUtility.Assert(ret != null,
		                  "指定のコンポーネントが存在しない為モーダルが開けない。（指定のコンポーネント：" + typeof(T) + ")",
		                  ExceptionManager.ExceptionType.PROGRAM);
		return ret;
	}

	public T Open<T>(T prefab) where T : UIModalPassingData
	{
		return Open<T>(prefab.GetComponent<UIModal>());
	}

	/// <summary>
	/// Modal作成後、生成されたgameobjectを返す
	/// </summary>
	/// <param name="modal"></param>
	/// <returns></returns>
	UIModal CreateModal(UIModal modal)
	{
		if (modal == null)
		{
			return null;
		}
		// A modal already in the list is not opened a second time.
		if (modals.Contains(modal))
		{
			return null;
		}

		GameObject modalObject = modal.gameObject;
		bool       firstCreate = true;
		// When IsHierarchy holds, the object itself is reused and marked as not first-created;
		// otherwise a copy is made.
		if (modalObject.IsHierarchy())
		{
			modalObject.SetActive(true);
			firstCreate = false;
		}
		else
		{
			modalObject = Instantiate(modalObject) as GameObject;
			AppUtility.Assert(modalObject != null, "モーダルが生成出来ません", ExceptionManager.ExceptionType.PROGRAM);
		}

		GameObject black = null;

		if (this.black != null)
		{
			black = Instantiate(this.black) as GameObject;
		}

		//Component
		modal = modalObject.GetComponent<UIModal>();
		if (modal == null)
		{
			modal = modalObject.AddComponent<UIModal>();
		}

		modals = modals.NotNull().ToList();
		modals.Add(modal);
		modal.Init(this, firstCreate, black);

		//depth計算
		UIPanel max = null;
		// Only the UIPanel on each other modal's root is compared to find the deepest one.
		modals.NotNull().Where(e => e != modal)
		      .Select(e => e.GetComponent<UIPanel>())
		      .Do(e =>
		          {
			          if (max == null || e.depth > max.depth)
			          {
				          max = e;
			          }
		          });

		// Places the new block right after the deepest modal's panels. For example, depth 100 with
		// a max at depth 100 that has 2 panels gives addDepth 2, so the new panels get 102, 103
		// and so on.
		int addDepth = max != null ? max.depth + max.GetComponent<UIModal>().panelCount - depth : 0;

		// Sorting by current depth keeps the modal's own panel order while renumbering them
		// consecutively.
		var panels = modal.gameObject.ChildrenAllAndSelf().Select(e => e.GetComponent<UIPanel>()).NotNull().OrderBy(p => p.depth);
		panels.Do((p, i) => p.depth = depth + addDepth + i);

		modal.panelCount = panels.Count();

		// The object is parented to the manager only when it has no parent already.
		modalObject.transform.parent = modalObject.transform.parent ?? transform;
		// モーダルが作られた位置にぶれずに補正
		modalObject.transform.localScale = Vector3.one;
		modal.FinedButtons();
		
		return modal;
	}

	public void OpenForInspector(UIModal modal)
	{
		Open(modal);
	}
}
