/*
 * Copies scene references set in the inspector into a character list view and three equipment
 * comparison UIs. It then registers those UIs plus the model view as the panels of one panel
 * manager, and applies a shared panel depth, active flag and camera depth. The same routine runs
 * on Awake and from the component's context menu, so the wiring can also be applied in the editor.
 * Nothing is changed unless all five fitting components are assigned.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class FittingManager : MonoBehaviour
{
	[Header("試着パネル")]
	[SerializeField]
	private CharacterFittingListView charaSelect;
	[SerializeField]
	private AnimalFittingUi compareEqipAnimal;
	[SerializeField]
	private TankFittingUi compareEqipTank;
	[SerializeField]
	private AvatarFittingUi compareEqipHuman;
	[SerializeField]
	private ModelViewUi equipChange;

	[Header("シーン内に存在する必要な参照")]
	[SerializeField]
	private UIModalManager modalManager;
	[SerializeField]
	private UIModalGeneralPurpose modalGeneralPurpose;
	[SerializeField]
	private ML_PanelManager panelManager;
	[SerializeField]
	private ML_PanelManager fittingPanelManager;
	[SerializeField]
	private UIModalItemDetailPack detailPack;
	[SerializeField]
	private GameObject listViewerObject;
	[SerializeField]
	private GameObject modelViewerObject;

	[Header("パネルの優先順位")]
	[SerializeField]
	private int depth;

	[Header("パネルのアクティブ化")]
	[SerializeField]
	private bool active;

	[Header("カメラの優先順位")]
	[SerializeField]
	private Camera camera;
	[SerializeField]
	private int cameraDepth;

	/// <summary>
	/// The five fitting components in a fixed order; InitEdit uses this set both for its null check
	/// and to apply depth and active state.
	/// </summary>
	private IEnumerable<Component> fittingObjects
	{
		get
		{
			yield return this.charaSelect;
			yield return this.compareEqipAnimal;
			yield return this.compareEqipTank;
			yield return this.compareEqipHuman;
			yield return this.equipChange;
			yield break;
		}
	}

	private void Awake()
	{
		this.InitEdit();
	}

	[ContextMenu("InitEdit")]
	public void InitEdit()
	{
		if (this.fittingObjects.Any((Component e) => e == null))
		{
			return;
		}
		// Also stops, before any reference is copied, if the character list has no fitting panel
		// manager assigned.
		if (this.charaSelect.fittingPanelManager == null)
		{
			return;
		}
		this.charaSelect.myModal = this.modalManager;
		this.charaSelect.generalModal = this.modalGeneralPurpose;
		this.charaSelect.m_PanelManager = this.panelManager;
		this.charaSelect.fittingPanelManager = this.fittingPanelManager;
		// The three comparison UIs share a base type, so one loop gives each the same modal, panel
		// manager, item detail and fitting panel manager references.
		EquipChengeUiBase[] array = new EquipChengeUiBase[]
		{
			this.compareEqipAnimal,
			this.compareEqipTank,
			this.compareEqipHuman
		};
		for (int i = 0; i < array.Length; i++)
		{
			EquipChengeUiBase equipChengeUiBase = array[i];
			equipChengeUiBase.myModal = this.modalManager;
			equipChengeUiBase.m_PanelManager = this.panelManager;
			equipChengeUiBase.modalManagerForItemDetail = this.detailPack;
			equipChengeUiBase.fittingPanelManager = this.fittingPanelManager;
		}
		this.compareEqipAnimal.fittingPanelManager = this.charaSelect.fittingPanelManager;
		this.compareEqipTank.fittingPanelManager = this.charaSelect.fittingPanelManager;
		this.compareEqipHuman.fittingPanelManager = this.charaSelect.fittingPanelManager;
		// The list is cleared first so that running InitEdit again, from Awake or the context
		// menu, does not register the same panels twice.
		this.charaSelect.fittingPanelManager.m_Panels.Clear();
		this.charaSelect.fittingPanelManager.m_Panels.Add(this.compareEqipTank);
		this.charaSelect.fittingPanelManager.m_Panels.Add(this.compareEqipHuman);
		this.charaSelect.fittingPanelManager.m_Panels.Add(this.compareEqipAnimal);
		this.charaSelect.fittingPanelManager.m_Panels.Add(this.equipChange);
		this.compareEqipAnimal.listViewObject = this.listViewerObject;
		this.compareEqipTank.listViewObject = this.listViewerObject;
		this.compareEqipHuman.listViewObject = this.listViewerObject;
		this.compareEqipAnimal.modelViewersObject = this.modelViewerObject;
		this.compareEqipTank.modelViewersObject = this.modelViewerObject;
		this.compareEqipHuman.modelViewersObject = this.modelViewerObject;
		// Only components that also carry a UIPanel get the shared depth; the rest are dropped by
		// the second null filter.
		this.fittingObjects.NotNull<Component>().Select((Component e) => e.GetComponent<UIPanel>()).NotNull<UIPanel>()
		.Do(delegate(UIPanel e)
			{
				e.depth = this.depth;
			});
		this.fittingObjects.NotNull<Component>().Do(delegate(Component e)
			{
				e.gameObject.SetActive(this.active);
			});
		this.camera.depth = (float)this.cameraDepth;
	}
}
