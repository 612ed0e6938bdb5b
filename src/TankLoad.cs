/*
 * MonoBehaviour that loads tanks one at a time from a queue and reports each result to its caller.
 * LoadTank enqueues an id with its callback. Update dequeues the next id only when nothing is
 * loading, and LoadTankExect loads user data if needed, starts TankOneSetUp and attaches it to a
 * shared static parent object. Update then steps the setup's asset bundle enumerator each frame,
 * and when it finishes, LoadEnd hands the id and callback to TankAssemblerAPI.LoadData. After a
 * load ends or fails, the GameObject destroys itself if the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//! Tank Load.
public class TankLoad : MonoBehaviour
{
  //! Tank data.
  TankDataUtil util = TankDataUtil.Instance;
  
  //! Object with which a character is stationary.
  private Transform staticObject = null ;
  
  //! A constant of tanks stationary object point name.
  private string StaticPointName = "StaticTankModels";
  
  //! TankOneSetUp.
  private TankOneSetUp tankOneSetUp = null;
  
  //! Tank data index.
  private TankDataIndex tankDataIndex = null;
  
  /// <summary>
  /// Id of the tank being loaded, which is also its key in myQData; an empty value means no load is
  /// in progress.
  /// </summary>
  private string callBackName = string.Empty;
  
  //! Tank load.
  bool loadNowFlg = false;
  
  //! Queue.
  Queue<string> myQ = null;
  
  /// <summary>
  /// Holds one callback per tank id. Queuing the same id again replaces its callback, so both queue
  /// entries report to the latest callback.
  /// </summary>
  Dictionary<string, TankAssemblerAPI.onComplete> myQData = null;

  private void Update()
  {
    // Nothing runs until the first LoadTank call sets tankDataIndex.
    if(null == tankDataIndex) {
      return;
    }
    
    if(null != myQ && 0 < myQ.Count && !loadNowFlg && string.IsNullOrEmpty(callBackName)) {
      
      callBackName = myQ.Dequeue();
      
      LoadTankExect(callBackName);
      
    } else {
      if(null != tankOneSetUp && null != tankOneSetUp.assetBundleLoader) {
        // MoveNext advances the asset bundle load one step per frame, and false means the load has
        // finished.
        if(!tankOneSetUp.assetBundleLoader.MoveNext()) {
          loadNowFlg = false;
          LoadEnd();
        }
      }
      
      return;
    }
  }
  
  //! Load Method.
  /*!
   \param tankId Tank ID.
   \inCallback  CallBack.
   */
  public void LoadTank(string tankId, TankAssemblerAPI.onComplete inCallback)
  {
    if(null == tankDataIndex) {
      tankDataIndex = TankAssemblerAPI.TankDatas;
    }
    
    if(null == myQ) {
      myQ = new Queue<string>();
    }
    if(null == myQData) {
      myQData = new Dictionary<string, TankAssemblerAPI.onComplete>();
    }
    
    myQ.Enqueue(tankId);
    myQData[tankId] = inCallback;
  }
  
  //! Exection Method.
  /*!
   \param tankId Tank ID.
   */
  void LoadTankExect(string tankId)
  {
    if(! tankDataIndex.tanks.ContainsKey(tankId)) {
      // Asks the util to load missing user data; the check below runs again to see whether that
      // produced the tank.
      util.LoadUserData(tankId);
    }
    if(! tankDataIndex.tanks.ContainsKey(tankId)) {
      
      if(myQData.ContainsKey(callBackName)){
        TankAssemblerAPI.onComplete onComplete = myQData[callBackName];
        // A tank that is still unknown is reported to its callback as null, and the slot is freed
        // for the next queued id.
        onComplete(null);
      }
      
      callBackName = string.Empty;
      loadNowFlg = false;
      
      if(0 >= myQ.Count) {
        Destroy(this.gameObject);
      }
      return;
    }
    
    if(null == tankOneSetUp) {
      tankOneSetUp = new TankOneSetUp();
    }
    
    loadNowFlg = true;
    
    callBackName = tankId;
    
    // 戦車ロード.
    tankOneSetUp.Init(tankId);
    
    // 固定オブジェクトがなければ作成.
    if(null == staticObject) {
      Transform uiPoint = Global.staticObjectRoot.transform;
      
      GameObject pointObject
        = HierarchyUtility.FindGameObject(uiPoint, StaticPointName);
      
      // An existing StaticTankModels object under the static root is reused, so every loader
      // shares one parent.
      if(null == pointObject) {
        
        pointObject = new GameObject();
        
        pointObject.name = StaticPointName;
        
        pointObject.transform.position = util.ST_OBJ_OPNT;
      }
      
      staticObject = pointObject.transform;
      
      staticObject.parent = uiPoint;
    }
    
    tankOneSetUp.SetStaticPoint(staticObject);
  }
  
  //! Load end. return tankmodels
  public void LoadEnd()
  {
    // Needs callBackName to still have an entry in myQData, which LoadTank guarantees for every
    // queued id.
    TankAssemblerAPI.LoadData(callBackName, myQData[callBackName]);
    
    callBackName = string.Empty;
    
    if(0 >= myQ.Count) {
      Destroy(this.gameObject);
    }
  }
  
}
