/*
 * Base for avatar-making panels, holding the name entry and finish modals, model viewer references
 * and shared helpers.
 */
using UnityEngine;

public class MakeUiBase : PartyViewUiBase {
	public UIModal nameEntryModal;
	public UIModal makeFinishModal;
	public GameObject modelViewersObject;

	protected ModelViewUi modelViewUi;		// モデルビュアーの制御用クラス
	protected ModelViewData modelViewData;	// モデルビュアーのデータ
	protected ML_UIPanelBase modelView;
	protected UIModalGeneralPurpose generalModal;
	protected AvatarDataUtil util;
}
