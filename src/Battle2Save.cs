/*
 * Writes a battle snapshot in two stages without blocking the frame. One shared Battle2Save is
 * created from a prefab under Global.staticObjectRoot, by either m_save or Init. Save starts
 * serializing the RestoreData and the engine data, and each callback sets a flag. Update steps the
 * current enumerator once per frame: bfChecker waits for both buffers, then starts both file
 * writes and swaps in saveChecker. saveChecker waits for both writes, runs the callback and clears
 * updater.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using CielaSpike;
using UnityEngine;

using Battle2AI;


public class Battle2Save : MonoBehaviour
{
	static private Battle2Save _save = null;

	private bool mainBf = false;
	private bool mainSave = false;
	private MemoryStream mainMf = null;

	private bool battleBf = false;
	private bool battleSave = false;
	private MemoryStream battleMf = null;

	private IEnumerator updater = null;

	public static Battle2Save m_save {
		get {
			if( null == _save ) {
				//オブジェクトを作成
				var g = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/0700_Battle/BattleSaveObject"));
				
				//親オブジェクトをグローバルオブジェクトに変更
				g.transform.parent = Global.staticObjectRoot.transform;
				
				//コンポーネントを取得
				_save = g.GetComponent<Battle2Save>();
			}
			return _save;
		}
	}
	
	public void StartAsync(IEnumerator i_Co)
	{
		this.StartCoroutineAsync (i_Co);
	}
	
	public static void Init ()
	{
		if (null == _save) {
			//オブジェクトを作成
			var g = (GameObject)GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/0700_Battle/BattleSaveObject"));
			
			//親オブジェクトをグローバルオブジェクトに変更
			g.transform.parent = Global.staticObjectRoot.transform;
			
			//コンポーネントを取得
			_save = g.GetComponent<Battle2Save> ();
		}
    }
	
	private void Update ()
	{
		if (updater != null) {
			updater.MoveNext ();
		}
	}
	
	//チーム編成情報の保存
	public void Save(string name, Battle2Restore.RestoreData sd, Action collback = null)
	{
		// While a save is in progress a new request is not queued; its callback runs at once.
		if (updater != null) {
            if (null != collback) { collback(); }
			return;
		}
		// The flags are reset before the new serializations start, since their callbacks set them.
		mainBf = false;
		battleBf = false;
		mainSave = false;
		battleSave = false;
		
		updater = bfChecker (() => {
			//保存先とファイル名を指定する
			LocalFileManager.SaveAsync (name, mainMf, () => {
				mainSave = true;
			});
			
			var n1 = DateTime.Now.ToBinary ();
			AIFightEngine.Save_ninja(battleMf, () => {battleSave = true; });

            updater = saveChecker(collback);

        });
		LocalFileManager.SerializeAsync (sd, (e) => {
			mainMf = e;
			mainBf = true;
		});
		
		var n = DateTime.Now.ToBinary ();
		AIFightEngine.SerializeNinja (n, (e) => {
			battleMf = e;
			battleBf = true;
		});
    }
	
	//シリアライズ終わり次第、セーブ処理
	private IEnumerator bfChecker(Action collback)
	{
		while(!mainBf || !battleBf) {
			yield return null;
		}

        if (collback != null) { collback(); }        
	}
	
	private IEnumerator saveChecker(Action collback)
	{
		while(!mainSave || !battleSave) {
			yield return null;
		}
		if (collback != null) { collback (); }
		// Clearing updater lets the next Save through.
		updater = null;
	}
}
