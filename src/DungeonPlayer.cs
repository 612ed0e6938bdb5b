/*
 * Switches the player between a tank controller and a character controller, of which only one is
 * meant to be active. Input directions go to the shared m_pcc, and this object's position follows
 * m_pcc each frame. The setup methods configure each controller and then deactivate it. ShowupTank
 * and ShowupChara swap which controller is visible, set DungeonInfo.m_charaOrTank (true means
 * character), place m_pcc, and schedule the inertial motion settings for the next update. The
 * remaining methods are debug helpers for the detector and the move speed.
 */
using UnityEngine;

public class DungeonPlayer : MonoBehaviour {

  public DungeonPlayerSub  m_tank;
  public DungeonPlayerSub  m_chara;
  public DungeonPlayerCharaCtrl m_pcc;
  public DungeonDetector m_detectorRader;

  public GameObject m_goExclamationMark {get; private set; }
  public CtrlExclamationMark m_csCtrlExclamationMark { get; private set; }

  public GameObject m_tankmodel;
  public Dungeon_CharaShadow m_Dungeon_CharaShadow { get; private set; }

  public bool m_isMoveSpeedUp_forDebug;
  
  [System.NonSerialized]
  public  Vector3   m_absDir;

  /// <summary>
  /// Gives 0.4 when no mark controller is set, the same value SetExclamationMark passes to Init.
  /// </summary>
  public float m_fWaitTime
  {
    get
    {
      if( m_csCtrlExclamationMark == null )
      {
        return 0.4f;
      }
      else
      {
        return m_csCtrlExclamationMark.Timer;
      }
    }
  }

  public void SetExclamationMark( GameObject _goExclamationMark )
  {
    m_goExclamationMark = _goExclamationMark;

    // The mark object must not be null, but it may lack a CtrlExclamationMark; the display methods
    // then do nothing.
    m_csCtrlExclamationMark = m_goExclamationMark.GetComponent<CtrlExclamationMark>();

    if( m_csCtrlExclamationMark != null )
    {
      m_csCtrlExclamationMark.Init( 0.4f );
    }
  }

  public void DispExclamationMark( bool _bDisp )
  {
    if( null == m_csCtrlExclamationMark )
    {
      return;
    }
    m_csCtrlExclamationMark.DispExclamationMark( _bDisp );
  }
  
  /// <summary>
  /// 戦場内の(制圧失敗の)ビックリマーク表示用メソッド
  /// </summary>
  public void DispBattleExclamationMark( bool _bDisp )
  {
    if (null == m_csCtrlExclamationMark)
    {
      return;
    }
    m_csCtrlExclamationMark.DispBattleExclamationMark(_bDisp);
  }


  /// <summary>
  /// Chooses the tank when it exists and is active; otherwise it returns m_chara, even when that is
  /// null.
  /// </summary>
  DungeonPlayerSub m_curCtl
  {
    get
    {
      if(m_tank != null && m_tank.gameObject.activeSelf)
      {
        return m_tank;
      }
      else
      {
        return m_chara;
      }
    }
  }

	// Update is called once per frame
  void Update()
  {
    if(m_curCtl != null)
    {
      this.transform.position =  m_pcc.transform.position;
    }
  }

  public void SetDir(Vector3 absdir)
  {
    // Stored even when there is no current controller, in which case the direction is not
    // forwarded.
    m_absDir = absdir;

    if(m_curCtl != null)
    {
      m_pcc.SetDir(absdir);
    }
  }

  public void SetRideTank(bool _bRideTank)
  {
    bool bBeforeRideTank = DungeonInfo.m_charaOrTank;

    // Riding the tank sets m_charaOrTank to false; on foot sets it to true.
    if (true == _bRideTank)
    {
      DungeonInfo.m_charaOrTank = false;
    }
    else
    {
      DungeonInfo.m_charaOrTank = true;
    }
  }

  /// <summary>
  /// キャラシャドウの設定
  /// </summary>
  public void SetUpCharaShadow( GameObject _charaObj )
  {
    // Exits quietly when there is no character controller, so the shadow is not created.
    if (m_chara == null || m_chara.gameObject == null)
    {
      return;
    }

    m_chara.SetModel(_charaObj);

    m_Dungeon_CharaShadow = m_chara.gameObject.GetComponent<Dungeon_CharaShadow>();
    if (null == m_Dungeon_CharaShadow)
    {
      m_Dungeon_CharaShadow = m_chara.gameObject.AddComponent<Dungeon_CharaShadow>();
    }
    m_Dungeon_CharaShadow.Init(_charaObj, 0.65f);
  }

  public void SetupTankTemplate(DgTTankControlSimple tankTemplate, GameObject tankParent, GameObject tankObj, DungeonModelProfile tankProf, GameObject addShadow, GameObject motionPrefab)
  {
    if(m_tank != null)
    {
      m_tank.SetTankTemplate(tankTemplate);
      m_tank.SetModel(tankParent);
      m_tank.SetTankModel(tankObj);
      m_tank.SetProfile(tankProf);
      m_tank.SetCharaCtrl(m_pcc);
      m_tank.SetAddShadow(addShadow);
      // The tank is shown once at the origin to finish its setup, then hidden until ShowupTank
      // runs.
      m_tank.ShowUp(Vector3.zero, 1.0f);

      m_tank.gameObject.SetActive(false);
    }
  }

  public void SetupCharaTemplate(DgTTankControlSimple charaTemplate, GameObject charaObj, DungeonModelProfile charaProf )
  {
    m_chara.SetTankTemplate(charaTemplate);
    m_chara.SetModel(charaObj);
    m_chara.SetProfile(charaProf);
    m_chara.SetCharaCtrl(m_pcc);
    m_chara.ShowUp(Vector3.zero, 1f);

    Dungeon_CharaShadow dcs = m_chara.gameObject.GetComponent<Dungeon_CharaShadow>();
    if (null == dcs)
    {
      dcs = m_chara.gameObject.AddComponent<Dungeon_CharaShadow>();
    }
    dcs.Init(charaObj, 0.65f);

    if( DungeonTankLoad.V != null )
    {
      // Gives the loader this same shadow component, when a loader exists.
      DungeonTankLoad.V.m_dungeon_CharaShadow = dcs;
    }

    m_chara.gameObject.SetActive(false);
  }

  public void ShowupTank(bool bFirst, GameObject model)
  {
    DungeonInfo.m_charaOrTank = false;

    m_tank.gameObject.SetActive(true);
    m_chara.gameObject.SetActive(false);

    // Unlike the tank parent, DungeonTankLoad.V itself is used below without a null check.
    if( DungeonTankLoad.V.m_tankParent != null )
    {
      DungeonTankLoad.V.m_tankParent.SetActive( true );
    }

    m_tank.SetTankModel(model);
    DungeonTankLoad.V.SetTank( model );

    if (bFirst)
    {
      // On the first showing, the tank uses its own position, and m_pcc moves there while keeping
      // its height, then turns toward the profile direction.
      m_tank.ShowUp(null, 1f);
      
      m_pcc.transform.position  = VectorUtil.Affect_Y(m_tank.GetPosition(), m_pcc.transform.position.y);
      m_pcc.transform.LookAt( m_pcc.transform.position + m_tank.GetProfile().dir);
    }
    else
    {
      m_pcc.SetDir(m_chara.GetProfile().dir);
      // When switching from the character, the tank appears where the character stood, and m_pcc
      // takes the character profile's direction.
      m_tank.ShowUp(m_chara.GetPosition(), 1f);
    }

    m_tankmodel = model;

    // MLDelayFunc defers the inertial motion setup to the next update instead of running it now.
    MLDelayFunc.RunNextUpdate(SetInertialMotion_Tank);
  }

  public void SetInertialMotion_Tank()
  {
    DgTInertialMotion im = m_tank.GetComponentInChildren<DgTInertialMotion>();

    if (im != null)
    {
      im.m_isCharaOrTank = false;

      im.m_axisX.m_cycle			= 5.0f;
      im.m_axisX.m_k				= 3.0f;
      im.m_axisX.m_kMinRatio		= 0.3f;
      //
      im.m_axisZ.m_cycle			= 5.0f;
      im.m_axisZ.m_k				= 3.0f;
      im.m_axisZ.m_kMinRatio		= 0.3f;



      // Without a stored model, the bones are looked up under the motion component itself.
      if( m_tankmodel == null )
      {
        set_tank_turret_chassis_root( ref im, im.transform);
      }
      else
      {
        set_tank_turret_chassis_root( ref im, m_tankmodel.transform);
      }
      im.m_turFactor = 0.8f;
      im.m_chaFactor = 1.0f;
      im.m_catFactor = 0.5f;
      im.m_xratio = 0.5f;
    }
  }

  /// <summary>
  /// The model must contain Tank_turret, Tank_chassis and Tank_all; ResetModel dereferences each
  /// result.
  /// </summary>
  public void set_tank_turret_chassis_root( ref DgTInertialMotion im, Transform model )
  {
    GameObject go_turret = HierarchyUtility.FindGameObject(model, "Tank_turret", true);
    GameObject go_chassis = HierarchyUtility.FindGameObject(model, "Tank_chassis", true);
    GameObject go_cata = HierarchyUtility.FindGameObject(model, "Tank_all", true);

    ResetModel( ref go_turret );
    ResetModel( ref go_chassis );
    ResetModel( ref go_cata );

    im.m_turret = go_turret;
    im.m_chassi = go_chassis;
    im.m_catapilla = go_cata;
  }

  /// <summary>
  /// Resets the local transform to identity: zero position, zero rotation and unit scale.
  /// </summary>
  void ResetModel( ref GameObject go )
  {
    go.transform.localPosition = Vector3.zero;
    go.transform.localEulerAngles = Vector3.zero;
    go.transform.localScale = Vector3.one;
  }

  public void ShowupChara(bool bFirst, GameObject model)
  {
    DungeonInfo.m_charaOrTank = true;

    m_tank.gameObject.SetActive(false);

    m_chara.SetCharaModel(model);
    DungeonTankLoad.V.SetChara(model);

    if (bFirst)
    {
      m_chara.ShowUp(null, 0.65f);

      m_pcc.transform.position = VectorUtil.Affect_Y(m_chara.GetPosition(), m_pcc.transform.position.y);
      m_pcc.transform.LookAt( m_pcc.transform.position + m_chara.GetProfile().dir);
    }
    else
    {
      m_pcc.SetDir(m_tank.GetProfile().dir);
      // The tank's position with y zeroed is used, so the character appears at ground height under
      // where the tank was.
      m_chara.ShowUp(VectorUtil.Zero_Y(m_tank.GetPosition()), 0.65f);
    }

    // The character is activated after ShowUp, while ShowupTank activates the tank before it.
    m_chara.gameObject.SetActive(true);

    MLDelayFunc.RunNextUpdate(SetInertialMotion_Chara);
  }

  public void SetInertialMotion_Chara()
  {
    DgTInertialMotion im = m_chara.GetComponentInChildren<DgTInertialMotion>();

    if (im != null)
    {
      im.m_axisX.m_cycle		= 5.0f;
      im.m_axisX.m_k			= 3.0f;
      //
      im.m_axisZ.m_cycle		= 1.0f;
      im.m_axisZ.m_k			= 1.0f;
      //
      im.m_turFactor = 0.8f;
      im.m_chaFactor = 1.0f;
      im.m_catFactor = 20f;
      im.m_xratio = -20;
    }

    // These values replace the ones set in the block above, so only turFactor 0.8 keeps its
    // earlier value. The final settings are cycle 4 and k 2 on both axes, limits of 40, chaFactor
    // 10, catFactor 30 and xratio 1.
    if (im != null)
    {
      im.m_isCharaOrTank = true;

      im.m_turret = HierarchyUtility.FindGameObjectContains(im.transform, "_hir_0000_Bone01");
      im.m_chassi = HierarchyUtility.FindGameObjectContains(im.transform, "_hir_0000_Bone02");

      im.m_axisX.m_cycle = 4.0f;
      im.m_axisX.m_k = 2.0f;
      //
      im.m_axisZ.m_cycle = 4.0f;
      im.m_axisZ.m_k = 2.0f;
      //
      im.m_axisX_Limit = 40.0f;
      im.m_axisZ_Limit = 40.0f;
      im.m_chaFactor = 10.0f;
      im.m_catFactor = 30.0f;
      im.m_xratio = 1.0f;
    }
  }

  public  void ChangeCC_Visible()
  {
    // Goes to whichever controller m_curCtl picks at this moment.
    m_curCtl.ChangeCC_Visible();
  }

  //--------
  //デバッグ用
  public void detectorRaderFlip( DungeonDetector.Mode _Mode )
  {
    if( m_detectorRader == null )
    {
      return;
    }

    // Sets the mode, then restarts the detector through the overload below.
    m_detectorRader.m_mode = _Mode;

    detectorRaderFlip();
  }

  
  public void detectorRaderFlip()
  {
    if( m_detectorRader == null )
    {
      return;
    }

    // The detector follows m_pcc's object, which is the one that actually moves.
    m_detectorRader.m_playerObj = m_pcc.gameObject;
    m_detectorRader.StartDetector();
    AudioManager.PlaySE("se_039");
  }

  public void detectorRaderChange()
  {
    if( m_detectorRader == null )
    {
      return;
    }

    // Cycles NONE to SMALL to MEDIUM to LARGE and back to NONE; any other value goes to SMALL. The
    // detector is not restarted here.
    switch( m_detectorRader.m_mode )
    {
    case DungeonDetector.Mode.NONE:
      m_detectorRader.m_mode = DungeonDetector.Mode.SMALL;
      break;
    case DungeonDetector.Mode.SMALL:
      m_detectorRader.m_mode = DungeonDetector.Mode.MEDIUM;
      break;
    case DungeonDetector.Mode.MEDIUM:
      m_detectorRader.m_mode = DungeonDetector.Mode.LARGE;
      break;
    case DungeonDetector.Mode.LARGE:
      m_detectorRader.m_mode = DungeonDetector.Mode.NONE;
      break;
    default:
      m_detectorRader.m_mode = DungeonDetector.Mode.SMALL;
      break;
    }
  }

  public void detectorMoveSpeedChange()
  {
    // 移動スピードアップボタンが押下された

    m_isMoveSpeedUp_forDebug = !m_isMoveSpeedUp_forDebug;

    if (m_isMoveSpeedUp_forDebug)
    {
      // ON
      m_pcc.m_speedMultiple = 3f;
    }
    else
    {
      // off
      m_pcc.m_speedMultiple = 1f;
    }


  }

  public string detectorGetMoveSpeedString()
  {
    // 移動スピードアップボタンのスイッチ状態に合わせて文字列を返す
    if (m_isMoveSpeedUp_forDebug)
    {
      return "SPEED UP";
    }
    else
    {
      return "NORMAL";
    }


  }
  /// <summary>
  /// Gives "NONE" also when no detector is assigned, which matches the Mode name for the NONE
  /// state.
  /// </summary>
  public string detectorRaderSize()
  {
    if (m_detectorRader == null)
    {
      return "NONE";
    }
    else
    {
      return m_detectorRader.m_mode.ToString();
    }
  }

}
