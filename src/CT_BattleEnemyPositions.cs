/*
 * Builds a root object named "BattleEnPlace_" plus the lower-cased pattern name. Under it goes one
 * child per node of that pattern, named "enemy_" plus the lower-cased node name and placed at the
 * node's position.
 */
using UnityEngine;

public class CT_BattleEnemyPositions : MonoBehaviour {

	public CT_BattleEnemyPatterns data;

	public GameObject CreateEnemyPlaceObject( string i_place_name ){
		var lower_place_name = i_place_name.ToLower ();
		var root	= new GameObject ("BattleEnPlace_"+lower_place_name);

		var psr	= data.FindPatternByName (lower_place_name);
		psr.nodes.ForEach ((o) => {
			var lower_en_name = o.name.ToLower();
			var go	= new GameObject ("enemy_" + lower_en_name);
			go.transform.parent	= root.transform;
			go.transform.position = o.pos;
		});
		return root;
	}
}
