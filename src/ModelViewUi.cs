/*
 * Shows one 3D model through its own camera inside a UI panel, rotating it on swipes and zooming
 * by scaling the camera field of view from a slider. StartPanel switches the state machine to
 * _beforeShowPanel, which takes a ModelViewData from the panel's extra data and calls Init to
 * adopt the model, place and enable the camera and subscribe to swipes. ShutPanel goes through
 * _beforeShutPanel, whose EndView call undoes that work. The swipe handler stores the latest swipe
 * and OnDrag turns it into rotation.
 */
using UnityEngine;

public class ModelViewUi : ML_UIPanelBase 
{
	public Vector3 TestGlobalPoint = Vector3.zero;


	//モデル回転速度
	float rotateSpeed = -0.0003f;
	//可動デフォルト値
	Vector3 sliderDefault = Vector3.zero; 	//スライダーの位置保存
	Vector3 pointDefault = Vector3.zero;	//3Dビューワーのポイント 親がカメラなしでも
	Vector3 sizeDefault = new Vector3(1f,1f,1f);	//3Dビューワーのデフォルトサイズ
	Vector3 zoomUIpoint = new Vector3(0f, -50f, 0f);	//3Dビュー操作UIポイント
	//背景
	public UIBgManager m_UIBgManager;

	public Camera viewCamera;
	//デフォルトズーム距離
	float defaultZoomSize;
	//ビューワーモデル
	Transform model;
	//スワイプ
	SwipeInfo modelSwipe;

	SimpleStateMachine m_StateMachine;

	public UISlider zoomSlider;

	public GameObject zoomUiObj;

	ModelViewData modelViewData;

	int layerDefault;


	void Awake()
	{
		//カメラOFF
		viewCamera.gameObject.SetActive(false);
		//カメラデフォルトビュー保存
		defaultZoomSize = viewCamera.fieldOfView;

		if(m_StateMachine == null){
			m_StateMachine = new SimpleStateMachine();
		}
		
		m_StateMachine.Goto(_wait);
	}

	
	void Update () 
	{
		// ステートマネージャ更新
		if(m_StateMachine != null){
			m_StateMachine.Update();
		}
	}


	//------------------------------------------------------------
	//モデルビューオブジェクトをドラッグ回転
	void OnDrag()
	{
		// Rotation is about the y axis only and scales with the stored swipe; direction.x 1 and
		// speed 1000 turn the model by -0.3 degrees per drag call.
		if (modelSwipe != null && model != null && UICamera.currentTouch.current) 	//スワイプあり
		{
			//モデル回転
			model.Rotate(0, modelSwipe.direction.x * modelSwipe.speed * rotateSpeed, 0);
		}
	}

	//--------------------------------------------------
	//パネル開始実行
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);

		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);

		base.ShutPanel();

	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		//情報ある場合上書き
		if (m_ExData != null && m_ExData is ModelViewData) {

			modelViewData = (ModelViewData)m_ExData;

			// Init reads modelViewData through GetPoint, so the field has to be assigned before
			// this call.
			Init(modelViewData.viewObj, modelViewData.uiFlg, modelViewData.viewPoint);
		}

		_endRady();
		m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		EndView(false);
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	//オブジェクトスワイプ
	void OnSwipModel(SwipeInfo delta)
	{
		modelSwipe = delta;
	}


	//------------------------------------------------------------
	//ビューワーオブジェクト登録
	//ビューワーオブジェクトの設定
	//表示開始時に呼び出す
	public void Init(Transform viewObj, bool zoomUi = false, ModelViewData.VIEW_POINT useCamera = ModelViewData.VIEW_POINT.ADULT_CENTER)
	{
		//モデルを受け取る
		model = viewObj;
		//可動部登録
		model.parent = transform;

		//カメラ静止画
		
		viewCamera.gameObject.SetActive(true);
		// The camera point comes from the useCamera argument, while the placement below uses
		// modelViewData.viewPoint.
		viewCamera.gameObject.transform.position = modelViewData.GetPoint(useCamera);
		//標準パラメータ
		Init();

		zoomUiObj.SetActive(zoomUi);
		zoomSlider.enabled = zoomUi;

		//新規情報に座標など（回転等）あるならそこから入れてもらう
		if (modelViewData.objPointInit) {
			// With objPointInit set the model is detached again, undoing the parenting to this
			// panel, and given scale one and layerDefault; D_ view points then hang it under the
			// camera at a fixed local offset, tank ones further out, and other points put it at
			// pointDefault in world space.
			viewObj.parent = null;
			viewObj.localScale = sizeDefault;
			viewObj.gameObject.layer = layerDefault;
			if((int)modelViewData.viewPoint >= (int)ModelViewData.VIEW_POINT.D_ADULT_CENTER)
			{
				viewObj.parent = viewCamera.gameObject.transform;

				if((int)modelViewData.viewPoint >= (int)ModelViewData.VIEW_POINT.D_TANK_CENTER)
				{
					viewObj.localPosition = new Vector3(3f, -6f, 50f);
				}
				else
				{
					viewObj.localPosition = new Vector3(3f, -7f, 35f);
				}

			}
			else
			{
				viewObj.position = pointDefault;
			}
		}



		IT_Gesture.onSwipingE += OnSwipModel;

		// NGUI sends touches that hit no collider to fallThrough, which is how OnDrag reaches this
		// object; EndView clears it and removes the swipe handler.
		UICamera.fallThrough = gameObject;

	}

	//初期化
	void Init()
	{
		zoomSlider.value = 0.5f;
		// Slider 0.5 gives half the saved field of view, for example 60 becomes 30.
		viewCamera.fieldOfView = zoomSlider.value * defaultZoomSize;
	}

	
	//ビューワーオブジェクトの変更
	public GameObject ModelChange(GameObject newModel)
	{
		//モデルが登録済みなら変更情報を保管し新規モデル情報に上書き
		if (model != null && model.gameObject) {
			
			GameObject oldModel = model.gameObject;
			
			// Only the reference and local rotation change: the new model is not reparented, and
			// the caller gets the old one back to dispose of or reuse; with no model registered
			// nothing is swapped and null is returned.
			model = newModel.transform;
			
			model.localRotation = oldModel.transform.localRotation;
			
			return oldModel;
			
		}
		
		return null;
	}

	//------------------------------------------------------------
	//[UI] View中のボタンUI関連
	public void UiUse(bool useFlg = false)
	{

		zoomUiObj.SetActive(useFlg);
		zoomSlider.enabled = useFlg;
	}

	public void ZoomSilderPointDown()
	{
		zoomUiObj.transform.localPosition = zoomUIpoint;
	}

	public void ZoomSilderPointUp()
	{
		zoomUiObj.transform.localPosition = -zoomUIpoint;
	}

	public void ZoomSilderPointDefault()
	{
		zoomUiObj.transform.position = sliderDefault;
	}

	//ズーム操作
	//カメラズーム数値操作
	public void MakeCameraZoom(float value)
	{
		// Values of 0.1 or below are ignored, so the field of view stays above a tenth of the
		// default; value 0.8 with a default of 60 gives 48.
		if (viewCamera != null && zoomSlider.enabled && 0.1f < value && 0 < defaultZoomSize) {
			viewCamera.fieldOfView = (value * defaultZoomSize);
		}
	}
	
	public void MakeCameraZoomIn()
	{
		if (0 < zoomSlider.value) {
			zoomSlider.value -= 0.1f;
		}	
	}
	
	public void MakeCameraZoomOut()
	{
		if(1.0f > zoomSlider.value)
		{
			zoomSlider.value += 0.1f;
		}
	}

	//------------------------------------------------------------
	//ビューポイント変更
	//点のカメラ
	public void ChangeCameraPoint(ModelViewData.VIEW_POINT point)
	{
		//カメラ静止画

		Vector3 dPoint = modelViewData.GetPoint(point);

		viewCamera.gameObject.transform.position = dPoint;
	}
	//点の視点変更
	public void ChangeViewPoint(ModelViewData.VIEW_POINT point)
	{
		if (model != null) {

			// Only the adult, child and animal D_ points move the model, right ones to x 3 and
			// centre ones to x 0 in its parent's space; any other value leaves it where it is.
			switch(point)
			{
			case ModelViewData.VIEW_POINT.D_ADULT_RIGHT:
			case ModelViewData.VIEW_POINT.D_CHILD_RIGHT:
			case ModelViewData.VIEW_POINT.D_ANIMAL_RIGHT:
				model.localPosition = new Vector3(3f, -7f, 35f);
				break;
				
			case ModelViewData.VIEW_POINT.D_ADULT_CENTER:
			case ModelViewData.VIEW_POINT.D_CHILD_CENTER:
			case ModelViewData.VIEW_POINT.D_ANIMAL_CENTER:
				model.localPosition = new Vector3(0f, -7f, 35f);
				break;
			}
				
		}
	}
	//個別の視点変更
	public void ChangeCameraPoint(Vector3 point)
	{
		//カメラ静止画
		viewCamera.gameObject.transform.position = point;
	}

	//------------------------------------------------------------
	//End時の処理

	public void EndView(bool bgInvlid = true)
	{

		// An active camera marks a viewer that Init started, so this block runs once per Init and
		// a second EndView only touches the background.
		if (viewCamera.gameObject.activeSelf) {
						viewCamera.fieldOfView = defaultZoomSize;

						viewCamera.gameObject.SetActive (false);
			
						IT_Gesture.onSwipingE -= OnSwipModel;

						UICamera.fallThrough = null;
				}
		if (m_UIBgManager != null)
		{
			// _beforeShutPanel passes false, so shutting the panel keeps the background; the
			// default true invalidates it.
			if(bgInvlid)
			{
				m_UIBgManager.InvalidBg();
			}
		}
	}
	
	//BG折り返し処理
	public void BgView(UIBgManager.BgKind kind)
	{
		if(m_UIBgManager != null)
		{
			m_UIBgManager.DisplayBg(kind, null);
		}
	}
}
