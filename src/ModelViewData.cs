/*
 * Holds the settings a model viewer panel is opened with: the model transform, whether the zoom UI
 * is shown, which camera point to use and whether the model's placement is reset. GetPoint turns a
 * VIEW_POINT into a camera position by looking it up in a fixed table, except SPECIFY, which
 * returns the point stored by SetPoint. ModelViewUi reads these fields when its panel starts and
 * asks GetPoint for camera positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelViewData 
{
	//3Dビュー表示モデル
	//ビロー追加モデル
	public Transform viewObj;
	
	//ズーム操作調整可能UI（スライダーUIなど）
	public bool uiFlg;
	//表示カメラポイント
	public enum VIEW_POINT
	{
		/// <summary>
		/// SPECIFY has no table entry and selects the stored point instead; member order matters
		/// because ModelViewUi compares values numerically, treating everything from D_ADULT_CENTER
		/// on as D_ points and from D_TANK_CENTER on as tank D_ points.
		/// </summary>
		SPECIFY = -1,

		ADULT_CENTER = 0,
		ADULT_RIGHT,
		ADULT_TOP,
		ADULT_BOT,

		CHILD_CENTER,
		CHILD_RIGHT,
		CHILD_TOP,
		CHILD_BOT,

		ANIMAL_CENTER,
		ANIMAL_RIGHT,
		ANIMAL_TOP,
		ANIMAL_BOT,
		
		TANK_CENTER,
		TANK_RIGHT,
		TANK_TOP,
		TANK_BOT,

		D_ADULT_CENTER,
		D_ADULT_RIGHT,
		
		D_CHILD_CENTER,
		D_CHILD_RIGHT,

		D_ANIMAL_CENTER,
		D_ANIMAL_RIGHT,

		D_TANK_CENTER,
		D_TANK_RIGHT,
	}
	public VIEW_POINT viewPoint;
	//スポナー等で特定の価にいるとき各パネルで作るオブジェクトの初期化をしない。使わないなら初期化する
	public bool objPointInit;

	//カメラ位置調整
	Dictionary<VIEW_POINT, Vector3> CAMERA_POINT = new Dictionary<VIEW_POINT, Vector3>()
	{
		{ VIEW_POINT.ADULT_CENTER, new Vector3(0.0f, 7f, 31.25f) },
		{ VIEW_POINT.ADULT_RIGHT,  new Vector3(2.0f, 7f, 31.25f) },
		{ VIEW_POINT.ADULT_TOP,    new Vector3(0.0f, 12f, 31.25f) },
		{ VIEW_POINT.ADULT_BOT,    new Vector3(0.0f, 3f, 31.25f) },

		{ VIEW_POINT.CHILD_CENTER, new Vector3(0.0f, 5f, 31.25f) },
		{ VIEW_POINT.CHILD_RIGHT,  new Vector3(2.0f, 5f, 31.25f) },
		{ VIEW_POINT.CHILD_TOP,    new Vector3(0.0f, 8f, 31.25f) },
		{ VIEW_POINT.CHILD_BOT,    new Vector3(0.0f, 1f, 31.25f) },

		{ VIEW_POINT.ANIMAL_CENTER, new Vector3(0.0f, 5f, 31.25f) },
		{ VIEW_POINT.ANIMAL_RIGHT,  new Vector3(2.0f, 5f, 31.25f) },
		{ VIEW_POINT.ANIMAL_TOP,    new Vector3(0.0f, 8f, 31.25f) },
		{ VIEW_POINT.ANIMAL_BOT,    new Vector3(0.0f, 0f, 31.25f) },
		
		{ VIEW_POINT.TANK_CENTER, new Vector3(0.0f, 7f, 56.25f) },
		{ VIEW_POINT.TANK_RIGHT,  new Vector3(2.0f, 7f, 56.25f) },
		{ VIEW_POINT.TANK_TOP,    new Vector3(0.0f, 12f, 56.25f) },
		{ VIEW_POINT.TANK_BOT,    new Vector3(0.0f, 3f, 56.25f) },

		{ VIEW_POINT.D_ADULT_CENTER, new Vector3(0.0f, 971f, 31.25f) },
		{ VIEW_POINT.D_ADULT_RIGHT,  new Vector3(2.0f, 971f, 31.25f) },
		
		{ VIEW_POINT.D_CHILD_CENTER, new Vector3(0.0f, 969f, 31.25f) },
		{ VIEW_POINT.D_CHILD_RIGHT,  new Vector3(2.0f, 969f, 31.25f) },
		
		{ VIEW_POINT.D_ANIMAL_CENTER, new Vector3(0.0f, 969f, 31.25f) },
		{ VIEW_POINT.D_ANIMAL_RIGHT,  new Vector3(2.0f, 969f, 31.25f) },
		
		{ VIEW_POINT.D_TANK_CENTER, new Vector3(0.0f, 971f, 56.25f) },
		{ VIEW_POINT.D_TANK_RIGHT,  new Vector3(2.0f, 971f, 56.25f) },
	};

	public float D_POINY_Y = 1000f;


	//お店のビューワーのポイント
	public Vector3 point = Vector3.zero;

	//設定するビューポイント
	public ModelViewData(Transform inViewObj, bool inUiFlg = false, VIEW_POINT cameraPoint = VIEW_POINT.ADULT_CENTER)
	{
		viewObj = inViewObj;
		uiFlg = inUiFlg;
		viewPoint = cameraPoint;

	}

	//ビューポイントをモデルの座標に合わせる
	public void SetPoint(Vector3 inPoint, bool isTank)
	{
		if (isTank) {
			// Only x and y come from the caller; z is taken from the table, 56.25 for tanks and
			// 31.25 otherwise, so inPoint (4, 2, 0) with isTank false gives (4, 2, 31.25).
			point = new Vector3 (inPoint.x, inPoint.y, CAMERA_POINT[VIEW_POINT.TANK_CENTER].z );
		} else {
			point = new Vector3 (inPoint.x, inPoint.y, CAMERA_POINT[VIEW_POINT.ADULT_CENTER].z );
		}
	}

	//ビューポイントの座標を取得
	public Vector3 GetPoint()
	{
		if (VIEW_POINT.SPECIFY.Equals (viewPoint)) {
			return point;
		}

		// Every value except SPECIFY has an entry, so only an integer cast outside the enum throws
		// KeyNotFoundException here.
		return CAMERA_POINT [viewPoint];
	}

	public Vector3 GetPoint(VIEW_POINT inViewPoint)
	{
		if (VIEW_POINT.SPECIFY.Equals (inViewPoint)) {
			return point;
		}
		
		return CAMERA_POINT [inViewPoint];
	}

}
