/*
 * Decides how an item code is previewed and drives GarageItemModel and the preview camera.
 * CreateModel looks up the item's master data: character armor other than types 32, 64, 128 and
 * 256 goes to the avatar outfit path, and everything else to createSimpleModel, which picks scale,
 * vertical offset and create flags per table type. The camera is switched off in Start and by
 * DestroyModel, and switched on once a model has been requested.
 */
using UnityEngine;

public class GarageItemViewer : MonoBehaviour
{
	public enum CAMERA
	{
		GACHA = 0,
		DEVELOP = 1,
	}
	
	public GarageItemModel m_model;
	public Camera m_camera;

	void OnDestroy ()
	{
		DestroyModel ();
	}
	
	void Start ()
	{
		m_camera.gameObject.SetActive (false);
	}
	
	public void CameraType (CAMERA type)
	{
		// Only DEVELOP changes the camera, moving it to x 5 at its current depth with orthographic
		// size 20; GACHA leaves it as set in the scene.
		if (type == CAMERA.DEVELOP) {
			m_camera.transform.localPosition = new Vector3 (5, 0, m_camera.transform.localPosition.z);
			m_camera.orthographicSize = 20;
		}
	}

	public void CreateModel (string item_code)
	{
		// With an empty code or no master data the method returns before the camera is enabled.
		if (string.IsNullOrEmpty (item_code)) {
			return;
		}
		
		IItemPropertyMaster property = AppUtility.GetIItemPropertyMaster (item_code);
		
		if (property == null) {
			return;
		}

		// Armor of the excluded types goes through createSimpleModel instead, where type 32 gets
		// its own offset.
		if (property.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR && property.type != 64 && property.type != 128 && property.type != 32 && property.type != 256) {
			// AVATAR_MODEL_UPDATE 飛行服は非対応
			NR_parts_mst_character_armor armor = property as NR_parts_mst_character_armor;
			createCharacterEquipModel (armor);
		} else {
			// タンク戦闘服使ってないから飛行服とかタンクとかもここ
			createSimpleModel (property);
		}
		
		m_camera.gameObject.SetActive (true);
	}

	public void CreateVoiceModel (int rarity)
	{
		// Rarity below 4 shows wp_CF_547 and 4 or more wp_CF_548, always at scale 1 with only the
		// shader swap.
		string model_name = rarity < 4 ? "wp_CF_547" : "wp_CF_548";
		m_model.Create (model_name, 1f, 0f, GarageItemModel.GarageItemModelCreateFlags.isChangeShader);
		m_camera.gameObject.SetActive (true);
	}
	
	public void DestroyModel ()
	{
		m_model.Destroy ();
		m_camera.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// AVATAR_MODEL_UPDATE追加 - モデル生成
	/// </summary>
	/// <param name="mst_character_armor"></param>
	private void createCharacterEquipModel(NR_parts_mst_character_armor mst_character_armor)
	{
		SysDef.AVATAR_BODY_TYPE abType = SysDef.AVATAR_BODY_TYPE.AB;
		string model_name = mst_character_armor.model_ab;
		// An empty model_ab means nothing is built and GarageItemModel is left untouched.
		if (string.IsNullOrEmpty(model_name))
		{
			return;
		}

		m_model.Create(mst_character_armor);
	}
	
	/// <summary>
	/// 図鑑、ガレージ
	/// </summary>
	/// <param name="property"></param>
	private void createSimpleModel (IItemPropertyMaster property)
	{
		string model_name = string.Empty;
		float scale = 1;
		float pos_y = 0f;
		bool use_auto_scale = false;
		bool use_auto_pos_y = true;
		// Recentring is on by default; each case adds or removes flags from this starting value.
		GarageItemModel.GarageItemModelCreateFlags create_flags = GarageItemModel.GarageItemModelCreateFlags.isAjustPos;	// 默认位置调整
		
		switch (property.table_type) {
		case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON: {
                // 武器
                var weapon = property as NR_parts_mst_character_weapon;

                // Type 2 weapons are not recentred and sit 2 units down at half scale; type 1
                // weapons are recentred without moving along Z.
                if (weapon.type == 2) {
                    //近接武器
                    create_flags &= ~GarageItemModel.GarageItemModelCreateFlags.isAjustPos;
                    pos_y = -2f;
                    scale = 0.5f;
                } else if (weapon.type == 1) {
                    create_flags |= GarageItemModel.GarageItemModelCreateFlags.isAjustIgnoreZ;
                }
                
                model_name = weapon.model;

                // Every matched table type adds the shader swap: a type 1 weapon ends with
                // isAjustPos, isAjustIgnoreZ and isChangeShader at scale 1 and offset 0.
                create_flags |= GarageItemModel.GarageItemModelCreateFlags.isChangeShader;
                break;
            }
		case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR: {
                // 装備
                NR_parts_mst_character_armor armor = property as NR_parts_mst_character_armor;
                model_name = armor.model_ab;

                // Type 32 armor is placed 9.5 units down without recentring.
                if (armor.type == 32) {
                    // タンク戦闘服
                    pos_y = -9.5f;
                    create_flags &= ~GarageItemModel.GarageItemModelCreateFlags.isAjustPos;
                }
                
                create_flags |= GarageItemModel.GarageItemModelCreateFlags.isChangeShader;
                break;
            }
		case (int)MLConstantEnum.TABLE_TYPE.TANK_BASE: {
                // タンク
                NR_parts_mst_tank_base tank = property as NR_parts_mst_tank_base;
                model_name = tank.model;

                scale = 0.4f;
                
                // Type 3 tank bases are recentred without moving along Z.
                if (tank.type == 3) {
                    create_flags |= GarageItemModel.GarageItemModelCreateFlags.isAjustIgnoreZ;
                }

                create_flags |= GarageItemModel.GarageItemModelCreateFlags.isChangeShader;
                break;
            }
		case (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS: {
                // タンクパーツ
                NR_parts_mst_tank_parts tank = property as NR_parts_mst_tank_parts;
                model_name = tank.model;

                scale = 0.6f;
                
                create_flags |= GarageItemModel.GarageItemModelCreateFlags.isChangeShader;
                break;
            }
		}
		
		// When no case matched or the model name is empty, the dungeon room item icon is shown at
		// half scale with the flags built so far, which for an unmatched table type is isAjustPos
		// alone.
		if (!string.IsNullOrEmpty (model_name)) {
			m_model.Create (model_name, scale, pos_y, create_flags);
		} else { // モデルがない場合はダンジョンルームのアイコンを表示する
			scale = 0.5f;
			m_model.Create ("DungeonRoom_Cmn_Item", scale, pos_y, create_flags);
		}
	}
}
