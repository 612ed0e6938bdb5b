/*
 * In PostHook, sets the panel controller's m_Effect to this hook's effect, FADE by default.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(ML_UIPanelControler))]
public class UIHookUIPanelControler : UIHookUpdatePrefab {
	public ML_UIPanelControler.Effect effect = ML_UIPanelControler.Effect.FADE;

	public override void PostHook() {
		ML_UIPanelControler controler = gameObject.GetComponent<ML_UIPanelControler>();
		controler.m_Effect = effect;
	}
}
