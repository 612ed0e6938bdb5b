using UnityEngine;

public class Battle2UIOverlay3DEffect : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		
	}

	public void Play(string s){
		// Plays on the UI layer at the player damage position from the current camera scenario
		// setting.
		Vector3 pos = Battle2Util.Get_CameraScenarioSetting ().player_damage_pos;
		Battle2.EffectAction.Play ( s , pos , true );
	}
}
