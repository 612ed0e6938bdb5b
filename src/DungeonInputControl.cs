/*
 * Turns the drum pad offset, or keyboard keys when no pad input is active, into a horizontal move
 * direction for the player. The direction is rotated into the background camera's view and passed
 * to DungeonPlayer.SetDir every frame.
 */
using UnityEngine;

public class DungeonInputControl : MonoBehaviour {

  public Camera      m_bgCamera;
  public DungeonPlayer m_player;
  public DungeonDrumPad m_drunPad;

  float m_deg;
  float m_distance;

	// Update is called once per frame
  void Update()
  {
    float dx = 0;
    float dz = 0;

    if(Camera.main == null)   return;

    // Pad input takes priority; the keyboard, including the ride toggle, is read only while the
    // pad returns null.
    Vector3? cur = m_drunPad.GetCur();
    if(cur != null)
    {
      // The pad's x and y map to the world x and z before the camera rotation is applied.
      Vector2 v = cur.Value;
      dx = v.x;
      dz = v.y;
    }
    else
    {
      if(Input.GetKeyDown(KeyCode.Space))
      {
        // A tank id of 0 blocks the toggle. After toggling, this frame ends without calling
        // SetDir.
        if(MLLocalCharaData.front_user_character.user_tank_id ==  0)  return;
        MLLocalCharaData.front_user_character.bRideTank = !MLLocalCharaData.front_user_character.bRideTank;

        DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.bRideTank;

        Main2DBase.baseInstance.changeRideAction.Invoke();

        return;
      }

      if(Input.GetKeyDown(KeyCode.C))
      {
        m_player.ChangeCC_Visible();
      }

      if(Input.GetKeyDown(KeyCode.P))
      {
      }

      // D overrides A and X overrides W when both keys are held, because the later assignment
      // wins.
      if(Input.GetKey(KeyCode.A))  dx = -1;
      if(Input.GetKey(KeyCode.D))  dx =  1;
      
      if(Input.GetKey(KeyCode.W)) dz =  1;
      if(Input.GetKey(KeyCode.X))  dz = -1;
    }
    Vector3 obDir = Vector3.right * dx  + Vector3.forward *dz ;

    Vector3 dir = m_bgCamera.transform.TransformDirection(obDir);
    dir = VectorUtil.Zero_Y(dir);
    // The direction is flattened to the ground and given back its input length. W+D gives length
    // 1.414, and a pad offset of (2,0) gives 2.
    dir = dir.normalized * obDir.magnitude;

    if(dir.magnitude != 0)
    {
      DungeonSetup2.m_dbgMsg1 = obDir + " =>" + dir;
    }
    else
    {
      DungeonSetup2.m_dbgMsg1 = "off";
    }

    m_player.SetDir(dir);
  }
}
