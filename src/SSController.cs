/*
 * Runs screenshot requests for tanks and avatars one at a time. Each request is queued as an
 * SSCameraQueue, which pairs the caller's callback with a shooting method chosen by subject. A
 * SimpleStateMachine driven from Update works through the queue. S_WAIT moves to S_EMERGE once
 * nextQFlg is set. On entry, S_EMERGE dequeues and runs the next request, or, if the queue is
 * empty, drops the machine and queue and destroys the camera. GetSS builds the camera from the
 * prefab on first use, and its completion callback sets nextQFlg again so the next request can
 * start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SSController : MonoBehaviour {
	public GameObject SSCameraPrefab;

	// SSカメラ
	private GameObject sscameraObject = null;
	private SSCamera sscamera = null;
	private Queue<SSCameraQueue> myQueue = null;

	// 定数
	public float PHOT_STUDIO_POINT = 10000.0f;
	private Vector3 POINT_ZERO = Vector3.zero;
	private Quaternion ROTATE_IDENTITY = Quaternion.identity;

	// state machine
	private SimpleStateMachine m_sm = null;
	/// <summary>
	/// True when the camera is free for the next request: the first request sets it directly, and
	/// later ones wait for the shot callback.
	/// </summary>
	private bool nextQFlg = false;

	//--------------------------------------------------------------
	// Use this for update
	//--------------------------------------------------------------
	void Update() {
		if(m_sm != null) {
			m_sm.Update();
		}
	}

	/**
	 * ステートマシン_待機
	 */
	private void S_WAIT(bool bFirst) {
		if(nextQFlg == true) {
			m_sm.Goto(S_EMERGE);
		}
	}

	/**
	 * ステートマシン_準備
	 */
	private void S_EMERGE(bool bFirst) {
		// Acts only when bFirst is true, so each entry into this state handles at most one
		// request.
		if (bFirst == true) {
			if (0 < myQueue.Count) {
				SSCameraQueue myQueueData = myQueue.Dequeue();
				myQueueData.Exect();
				// Cleared so that S_WAIT holds until the camera callback sets the flag again.
				nextQFlg = false;
				m_sm.Goto(S_WAIT);
			} else {
				// Nulling the machine and queue lets the next request build fresh ones and
				// recreate the camera.
				m_sm = null;
				myQueue = null;
				DeleteCamera();
			}
		}
	}

	//--------------------------------------------------------------------
	// TANK
	//--------------------------------------------------------------------
	/**
	 * タンク撮影
	 */
	public void GetTankSS(System.Action<Texture2D> inCollBack) {
		if(myQueue == null) {
			myQueue = new Queue<SSCameraQueue>();
		}
		myQueue.Enqueue (new SSCameraQueue (inCollBack, TankSS));

		// Only a request made while idle starts the machine; requests made while it runs just join
		// the queue.
		if(m_sm == null) {
			m_sm = new SimpleStateMachine();
			m_sm.Goto(S_WAIT);
			nextQFlg = true;
		}
	}

	//--------------------------------------------------------------------
	// AVATAR
	//--------------------------------------------------------------------
	/**
	 * アバター撮影
	 */
	public void GetAvatarSS(MLConstantEnum.AVATAR_BODY_TYPE bodyType, System.Action<Texture2D> inCollBack) {
		if(myQueue == null) {
			myQueue = new Queue<SSCameraQueue>();
		}

		// AG and AB shoot from the child point, AL and AJ from the adult point, AM from the big
		// point, and DG and LO from the animal point; any other body type adds no request.
		switch(bodyType) {
			case MLConstantEnum.AVATAR_BODY_TYPE.AG: // ボーイ
			case MLConstantEnum.AVATAR_BODY_TYPE.AB: // ガール
				myQueue.Enqueue (new SSCameraQueue (inCollBack, ChildAvatarSS));
				break;
			case MLConstantEnum.AVATAR_BODY_TYPE.AL: // クロウ
			case MLConstantEnum.AVATAR_BODY_TYPE.AJ: // レディ
				myQueue.Enqueue (new SSCameraQueue (inCollBack, AdultAvatarSS));
				break;
			case MLConstantEnum.AVATAR_BODY_TYPE.AM: // マッチョ
				myQueue.Enqueue (new SSCameraQueue (inCollBack, BigAvatarSS));
				break;
			case MLConstantEnum.AVATAR_BODY_TYPE.DG: // アニマル
			case MLConstantEnum.AVATAR_BODY_TYPE.LO: // ローパー
				myQueue.Enqueue (new SSCameraQueue (inCollBack, AnimalSS));
				break;
		}

		if(m_sm == null) {
			m_sm = new SimpleStateMachine();
			m_sm.Goto(S_WAIT);
			nextQFlg = true;
		}
	}

	/**
	 * 子供アバター撮影
	 */
	private void ChildAvatarSS(System.Action<Texture2D> inCollBack) {
		GetSS(SSCamera.SSCameraPoint.Boy_and_Gral, inCollBack);
	}

	/**
	 * 大人アバター撮影
	 */
	private void AdultAvatarSS(System.Action<Texture2D> inCollBack) {
		GetSS(SSCamera.SSCameraPoint.Junior_and_Lady, inCollBack);
	}

	/**
	 *マッチョアバター撮影
	 */
	private void BigAvatarSS(System.Action<Texture2D> inCollBack) {
		GetSS(SSCamera.SSCameraPoint.Macho, inCollBack);
	}

	/**
	 * 動物アバター撮影
	 */
	private void AnimalSS(System.Action<Texture2D> inCollBack) {
		GetSS(SSCamera.SSCameraPoint.Animal, inCollBack);
	}

	/**
	 * タンク撮影
	 */
	private void TankSS(System.Action<Texture2D> inCollBack) {
		GetSS(SSCamera.SSCameraPoint.Tank, inCollBack);
	}

	//--------------------------------------------------------------------
	// コール
	//--------------------------------------------------------------------
	/**
	 * 撮影
	 */
	private void GetSS(SSCamera.SSCameraPoint ssType, System.Action<Texture2D> inCollBack) {
		// カメラ生成
		if(null == sscamera) {
			// The camera is created once and reused for every queued shot until DeleteCamera.
			sscameraObject = (GameObject) Instantiate(SSCameraPrefab, POINT_ZERO, ROTATE_IDENTITY);
			sscamera = sscameraObject.GetComponent<SSCamera>();
		}

		// 撮影
		var collBack = inCollBack;
		sscamera.Saycheese(ssType, (e) => {
			if(null == e) {
				collBack(null);
			} else {
				collBack(e);
			}
			// Signals S_WAIT that the next queued request may run.
			nextQFlg = true;
		});
	}

	/**
	 *  撮影用カメラ削除
	 */
	public void DeleteCamera() {
		sscamera = null;
		Destroy(sscameraObject);
		sscameraObject = null;
	}
}

/// <summary>
/// Defers one shot by holding the callback and the subject-specific method until S_EMERGE calls
/// Exect, which passes the callback into the method.
/// </summary>
public class SSCameraQueue {
	public System.Action<Texture2D> myCollBack = null;
	public System.Action<System.Action<Texture2D>> myGetSSMathod = null;

	public SSCameraQueue(System.Action<Texture2D> collBack, System.Action<System.Action<Texture2D>> getSSMathod) {
		myCollBack = collBack;
		myGetSSMathod = getSSMathod;
	}

	public void Exect() {
		myGetSSMathod(myCollBack);
	}
}
