/*
 * Extends the equipment-change cell for shells with a current count and a maximum count.
 * SetShellNum writes both numbers to their labels and shows the count object only when the current
 * count is above zero. When myData is a user shell, it also replaces the name with the master
 * shell name; otherwise master returns null and the name is left alone.
 */
using UnityEngine;

/**
 * 装備換装のユーザーパラメーターアイテムデータ
 * シェル用
 */
public class EquipChangeShellItamData : EquipChangeItemData {
	/** 現在の所持数表示 */
	public UILabel stowageLabel;
	/** 現在の所持数 */
	public int nowShell = 0;
	/** 最大の所持数表示 */
	public UILabel maxLabel;
	/** 最大の所持数 */
	public int stokShell = 0;
	/** 所持数を表示するオブジェクト */
	public GameObject numObject;

	/** マスター取得 */
	public NR_parts_mst_tank_shell master {
		get {
			NR_parts_mst_tank_shell tmp = null;
			if(myData is NR_parts_user_tank_shell) {
				tmp = ((NR_parts_user_tank_shell) myData).master_data;
			}
			return tmp;
		}
	}

	/** ユーザーデータ */
	private NR_parts_user_tank_shell myMaster = null;

	/**
	 * シェルの所持数
	 */
	public void SetShellNum(int now, int stok) {
		nowShell = now;
		stokShell = stok;
		maxLabel.text = stok.ToString();
		stowageLabel.text = now.ToString();
		numObject.SetActive( (0 < nowShell) );

		if(master != null) {
			nameLabel.text = master.name;
		}
	}
}
