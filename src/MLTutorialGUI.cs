/*
 * Static pass-through layer that lets tutorial steps restrict which buttons respond, point arrows
 * at targets and play dialogue lines, with all state held by MLTutorialManager. Buttons come in
 * two families, NGUI UIButton and UniSwf ButtonUIWrap, each with its own check, activate and
 * deactivate calls. Arrow calls return an instance id that GetArrowObject and HideArrow later
 * take. The SWF arrow variants first map stage coordinates to screen space and then into NGUI
 * local space through ScreenToNguiLocalPoint.
 */
using UnityEngine;
using pumpkin.display;

public static class MLTutorialGUI
{

	// to be接追加  ボタン
	
	// ボタン押下制限
	public static void BTN_EnableControl( bool i_bEnable )
	{
		MLTutorialManager.ButtonControlEnable( i_bEnable );
	}

	//ボタン押下許可limit削除
	public static void BTN_Reset()
	{
		MLTutorialManager.ResetActiveBtnList();
	}


	// ボタンアクティブ状態を確認(NGUI)
	public static bool CheckActiveBtn( UIButton i_Btn )
	{ 
		return MLTutorialManager.CheckActiveBtn( i_Btn ); 
	}

	// ボタンアクティブ(NGUI)
	public static void ActiveteBtn( UIButton i_Btn, System.Action i_Action = null, BtnClick i_BtnClick = BtnClick.Once )
	{
		// The optional action and click mode are handed to the manager unchanged; by default there
		// is no action and the click mode is BtnClick.Once.
		MLTutorialManager.SetActiveBtn( i_Btn, i_Action, i_BtnClick );
	}
	
	// ボタン非アクティブ(NGUI)
	public static void InactivateBtn( UIButton i_Btn )
	{
		MLTutorialManager.UnSetActiveBtn( i_Btn );
	}


	// ボタンアクティブ状態を確認(UNISWF)
	public static bool CheckActiveBtn_Swf( ButtonUIWrap i_Btn )
	{
		return MLTutorialManager.CheckActiveBtnSwf( i_Btn );
	}

	// ボタンアクティブ(UNISWF)
	public static void ActiveteBtn_Swf( ButtonUIWrap i_Btn, System.Action i_Action = null, BtnClick i_BtnClick = BtnClick.Once )
	{
		MLTutorialManager.SetActiveBtnSwf( i_Btn, i_Action, i_BtnClick );
	}
	
	// ボタン非アクティブ(UNISWF)
	public static void InactivateBtn_Swf( ButtonUIWrap i_Btn )
	{
		MLTutorialManager.UnSetActiveBtnSwf( i_Btn );
	}

	// to be接追加  矢印

	// 矢印を配置
	public static int ShowArrow( Arrow i_Arrow, Vector3 i_Pos )
	{
		return MLTutorialManager.ShowArrow( i_Arrow, i_Pos );
	}

	// 矢印を配置
	public static int ShowArrow( Arrow i_Arrow, float i_X, float i_Y )
	{
		return MLTutorialManager.ShowArrow( i_Arrow, i_X, i_Y );
	}
	
	// ボタンに対して矢印を配置する
	public static int ShowArrow( Arrow i_Arrow, UIButton i_UIBtn )
	{
		// World position is divided by lossyScale per axis before being passed on. Without a
		// BoxCollider2D both offsets stay 0, so the arrow is placed at the button's own position.
		Transform mTransform = i_UIBtn.transform;
		float axisX = 0.0f;
		float axisY = 0.0f;
		BoxCollider2D mBoxCollider2D = i_UIBtn.GetComponent<BoxCollider2D>();
		if( null != mBoxCollider2D )
		{
			// The offset is half the collider extent plus 45 units, applied against the arrow's
			// direction. For example, Up with a collider height of 60 gives axisY = -(30 + 45) =
			// -75.
			switch( i_Arrow )
			{
			case Arrow.Up:
				axisY = -( mBoxCollider2D.size.y / 2.0f + 45.0f );
				break;
			case Arrow.Down:
				axisY = mBoxCollider2D.size.y / 2.0f + 45.0f;
				break;
			case Arrow.Right:
				axisX = -( mBoxCollider2D.size.x / 2.0f + 45.0f );
				break;
			case Arrow.Left:
				axisX = mBoxCollider2D.size.x / 2.0f + 45.0f;
				break;
			}
		}
		return MLTutorialManager.ShowArrow( i_Arrow, ( mTransform.position.x / mTransform.lossyScale.x ) + axisX, ( mTransform.position.y / mTransform.lossyScale.y ) + axisY );
	}

	// 矢印Objectを取得
	public static GameObject GetArrowObject( int i_InstanceId )
	{
		return MLTutorialManager.GetArrowObject( i_InstanceId );
	}
	
	// 矢印を隠す
	public static void HideArrow( int i_InstanceId )
	{
		// Logs on every call, before the manager hides the arrow.
		Debug.Log("HideArrow");
		MLTutorialManager.HideArrow( i_InstanceId );
	}
	
	// 矢印を全て隠す
	public static void HideArrowAll()
	{
		MLTutorialManager.HideArrowAll();
	}
	
	//=====================対応した矢印の取得================================//
	public static int ShowArrowSwf( Arrow i_Arrow, DisplayObject i_Object)
	{
		// The stage position is converted to Unity screen coordinates against the root stage and
		// then into NGUI panel space, so the result matches the units that the NGUI overloads
		// pass.
		Vector2 mStageVec2 = UniSwf.GetStagePos(i_Object);
		Vector2 mVec2 = UniSwf.ConvertCoordinateUniSwfToUnity(UniSwf.instance.stage, mStageVec2);
		Vector3 mPos = MLTutorialGUI.ScreenToNguiLocalPoint(mVec2);
		float axisX = 0.0f;
		float axisY = 0.0f;
		// Uses the same 45-unit gap as the NGUI overload, but sized from the display object's
		// width and height.
		switch(i_Arrow)
		{
		case Arrow.Up:
			axisY = -( i_Object.height / 2.0f + 45.0f );
			break;
		case Arrow.Down:
			axisY = i_Object.height / 2.0f + 45.0f;
			break;
		case Arrow.Right:
			axisX = -( i_Object.width / 2.0f + 45.0f );
			break;
		case Arrow.Left:
			axisX = i_Object.width / 2.0f + 45.0f;
			break;
		}
		return MLTutorialManager.ShowArrow( i_Arrow, mPos.x + axisX, mPos.y + axisY );
	}

	public static int ShowArrowSwfLT( Arrow i_Arrow, DisplayObject i_Object)
	{
		Vector2 mStageVec2 = UniSwf.GetStagePos(i_Object);
		// Unlike ShowArrowSwf, this moves the stage point by half the object's size before
		// conversion. A point at the object's top-left corner becomes its center.
		mStageVec2.x += i_Object.width / 2.0f;
		mStageVec2.y += i_Object.height / 2.0f;
		Vector2 mVec2 = UniSwf.ConvertCoordinateUniSwfToUnity(UniSwf.instance.stage, mStageVec2);
		Vector3 mPos = MLTutorialGUI.ScreenToNguiLocalPoint(mVec2);
		float axisX = 0.0f;
		float axisY = 0.0f;
		switch(i_Arrow)
		{
		case Arrow.Up:
			axisY = -( i_Object.height / 2.0f + 45.0f );
			break;
		case Arrow.Down:
			axisY = i_Object.height / 2.0f + 45.0f;
			break;
		case Arrow.Right:
			axisX = -( i_Object.width / 2.0f + 45.0f );
			break;
		case Arrow.Left:
			axisX = i_Object.width / 2.0f + 45.0f;
			break;
		}
		return MLTutorialManager.ShowArrow( i_Arrow, mPos.x + axisX, mPos.y + axisY );
	}
	
	// 指定したセリフを再生
	public static void PlaySerif( MLTutorialSerifEnum.Serial i_SerifId, System.Action i_EndCallBack = null )
	{
		// Plays a single line with a 0 continue count and a 0f third argument.
		MLTutorialManager.SendSerifOfSerialNumber( i_SerifId, i_EndCallBack, 0f, 0 );
	}

	// セリフ吹き出しを消す
	public static void RemoveBallon()
	{
		MLTutorialManager.RemoveBallon();
	}
	
	// Tutorial内でセリフ再生
	public static void PlayMultiSerif( MLTutorialSerifEnum.Groupe i_Groipe, System.Action i_EndCallBack = null )
	{
		MLTutorialManager.SendSerifOfGroupe( i_Groipe, i_EndCallBack, null );
	}
	
	/// <summary>
	/// The continue count is forwarded so the manager can chain further lines after i_SerifId.
	/// </summary>
	public static void PlayMultiSerif( MLTutorialSerifEnum.Serial i_SerifId, System.Action i_EndCallBack = null, int i_ContinueCount = 0 )
	{
		MLTutorialManager.SendSerifOfSerialNumber( i_SerifId, i_EndCallBack, 0f, i_ContinueCount );
	}

	// 挨拶ウィンドウ用のセリフ追加

	// Tutorial内でセリフ再生
	public static void PlayMultiSerifForAdvWindow( MLTutorialSerifEnum.Groupe i_Groipe, System.Action i_EndCallBack = null, MLAdvManager i_AdvManager = null )
	{
		// Same as PlayMultiSerif, except that the given MLAdvManager is passed in place of null.
		MLTutorialManager.SendSerifOfGroupe( i_Groipe, i_EndCallBack , i_AdvManager );
	}
	
	public static void PlayMultiSerifForAdvWindow( MLTutorialSerifEnum.Serial i_SerifId, System.Action i_EndCallBack = null, MLAdvManager i_AdvManager = null, int i_ContinueCount = 0 )
	{
		MLTutorialManager.SendSerifOfSerialNumber( i_SerifId, i_EndCallBack, i_AdvManager, i_ContinueCount );
	}


	public static Vector3 ScreenToNguiLocalPoint(Vector3 i_ScreenPos)
	{
		// The static UI root camera turns the screen point into world space, and the root
		// UIPanel's transform then brings it into panel-local space. A Vector2 argument arrives
		// with z = 0.
		Vector3 mV3 = UIStaticRoot.instance.m_StaticUIRootCam.ScreenToWorldPoint(i_ScreenPos);
		Vector3 mV4 = UIStaticRoot.instance.GetComponent<UIPanel>().transform.InverseTransformPoint(mV3);
		return mV4;
	}
	
}
