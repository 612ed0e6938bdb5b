/*
 * Keeps this capsule under the player on the XZ plane. It teleports when more than 50 units away;
 * otherwise it calls CharacterController.Move, so collisions can stop it.
 */
using UnityEngine;

public class DungeonPlayerCapsle : MonoBehaviour {

  public GameObject m_player;
	// Update is called once per frame
  void Update()
  {
    Vector3 dir = m_player.transform.position - this.transform.position;
    // The height difference is dropped, so only horizontal distance counts.
    dir = new Vector3(dir.x, 0, dir.z);

    if(dir.magnitude > 50.0f) 
    {
      this.transform.position += dir;
    }
    else
    {
      // Requires a CharacterController on this object, looked up every frame.
      this.GetComponent<CharacterController>().Move(dir);
    }
  }

  void OnControllerColliderHit(ControllerColliderHit hit)
  {
  }
}
