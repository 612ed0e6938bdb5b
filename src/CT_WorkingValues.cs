/*
 * An editor-side store of working values, kept as one XML file under Application.dataPath. Every
 * public accessor calls _init first, which loads the file into m_saveData when it is marked dirty.
 * Every save writes the whole SAVEDATA back and marks it dirty again, so the next access rereads
 * it from disk. Camera items, enemy locations and scales are keyed by integer id, while model
 * items and enemy sets are keyed by name. Saves replace the entry with the same key or append a
 * new one. Types in the editor assembly are reached by reflection through assembly-qualified
 * names.
 */
using System;
using UnityEngine;
using UnityEditor;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

public static class CT_WorkingValues
{
 static string m_savefile
 {
 get{
        return Path.Combine(Application.dataPath, @"Scenes\0700_Battle\CTD\Temp\WorkingValues.xml");
 }
 }

    static System.Type m_CTE_MonsterMockPlay
    {
        get
        {
            // This is resolved on every access, and Type.GetType returns null when the named type
            // can't be found.
            return System.Type.GetType("CTE_MonsterMockPlay,Assembly-CSharp-Editor");
        }
    }

    public static SAVEDATA m_saveData;
    /// <summary>
    /// Starts true so the first _init loads the file. Save_workingFile sets it again, so after each
    /// save the next access rereads the file instead of using the in-memory copy.
    /// </summary>
    static bool m_saveDirty = true;
    static void _init()
    {
		if(m_saveDirty == false)return ;
        // Load failures are swallowed. A missing or unreadable file falls through to a fresh
        // SAVEDATA with empty lists.
        try
        {
            m_saveData = XmlUtil.Load<SAVEDATA>(m_savefile);

        }
        catch { }
        if(m_saveData == null)
        {
            m_saveData = new SAVEDATA();
            m_saveData.m_cameraItems = new List<CameraItem>();
            m_saveData.m_enemyLocations = new List<EnemyLocation>();
            m_saveData.m_enemyScales = new List<EnemyScale>();
            m_saveData.m_modelItems = new List<ModelItem>();
            m_saveData.m_enemySetItems = new List<EnemySetItem>();

        }

        // The pattern positions are filled by a public static, parameterless method on an editor
        // type found by reflection, invoked with no instance and no arguments. This runs whenever
        // the field is still null after loading.
        if(m_saveData.m_enemyPatternPositions == null)
        {
            Type t = Type.GetType("CTE_MonsterWork,Assembly-CSharp-Editor");
            MethodInfo m = t.GetMethod("Init_SaveData_EnemyPatternPositions");
            m.Invoke(null,null);
        }
		m_saveDirty = false;
    }
    public static void Save_workingFile()
    {
        XmlUtil.Save(m_savefile, m_saveData);
		m_saveDirty = true;
    }

    [Serializable]
    public class SAVEDATA
    {
        public List<CameraItem> m_cameraItems;
        public List<EnemyLocation> m_enemyLocations;
        public List<EnemyScale> m_enemyScales;
        public List<ModelItem> m_modelItems;
        public List<EnemySetItem> m_enemySetItems;


        public CT_BattleEnemyPatterns m_enemyPatternPositions;
    }

    [Serializable]
    public class CameraItem
    {
        public int id;
        public Vector3 position;
        public Quaternion rotation;
        public float fieldOfView;
    }
    public static void SaveCameraItem(int id, Camera cam)
    {
        _init();

        // Example: saving id 3 twice appends a new entry on the first call, overwrites that same
        // entry on the second, and writes the file both times.
        int index = m_saveData.m_cameraItems.FindIndex(d => d.id == id);
        CameraItem citem = index >= 0  ? m_saveData.m_cameraItems[index] : new CameraItem();

        citem.id = id;
        citem.position = cam.transform.position;
        citem.rotation = cam.transform.rotation;
        citem.fieldOfView = cam.fieldOfView;

        if (index < 0)
        {
            m_saveData.m_cameraItems.Add(citem);
        }
        else
        {
            m_saveData.m_cameraItems[index] = citem;
        }
        Save_workingFile();
    }

    public static void LoadCameraItem(int id, Camera cam)
    {
        _init();
        var citem = m_saveData.m_cameraItems.Find(d => d.id == id);
        // An unknown id leaves the camera unchanged.
        if (citem == null)
        {
            return;
        }

        cam.transform.position = citem.position;
        cam.transform.rotation = citem.rotation;
        cam.fieldOfView = citem.fieldOfView;
    }


    [Serializable]
    public class EnemyLocation
    {
        public int id ;
        public Vector3 position;
    }

    public static void SaveLocation(int id , Vector3 p)
    {
       _init();

        int index = m_saveData.m_enemyLocations.FindIndex(d => d.id == id);
        EnemyLocation item = index >= 0 ? m_saveData.m_enemyLocations[index] : new EnemyLocation();

        item.id = id;
        item.position = p;

        if (index < 0)
        {
            m_saveData.m_enemyLocations.Add(item);
        }
        else
        {
            m_saveData.m_enemyLocations[index] = item;
        }
        Save_workingFile();
    }
    /// <summary>
    /// A null result separates an id that was never saved from one saved with a zero vector.
    /// </summary>
    public static Vector3? GetLocation(int id)
    {
        _init();

        var citem = m_saveData.m_enemyLocations.Find(d => d.id == id);
        if (citem == null)
        {
            return null;
        }

        return citem.position;
    }
	
	[Serializable]
	public class EnemyScale
	{
		public int id;
		public float scale;
	}
	public static void SaveScale(int id, float v)
	{
		_init();

        int index = m_saveData.m_enemyScales.FindIndex(d => d.id == id);
        EnemyScale item = index >= 0 ? m_saveData.m_enemyScales[index] : new EnemyScale();

        item.id = id;
        item.scale = v;

        if (index < 0)
        {
            m_saveData.m_enemyScales.Add(item);
        }
        else
        {
            m_saveData.m_enemyScales[index] = item;
        }
        Save_workingFile();
	}
	
	/// <summary>
	/// A null result means no scale was saved for this id, unlike a saved value of 0.
	/// </summary>
	public static float? GetScale(int id)
	{
		_init();
		
		var citem = m_saveData.m_enemyScales.Find(d => d.id == id);
        if (citem == null)
        {
            return null;
        }

        return citem.scale;
	}
	
	
	[Serializable]
	public class ModelItem
	{
		public string name;
		public Vector3 position;
		public Quaternion rotaion;
		public Vector3 scale;
        public string clipname;

		
		/// <summary>
		/// Returns a new ModelItem, so assigning its fields doesn't affect the original. Vector3
		/// and Quaternion are structs and copy on assignment.
		/// </summary>
		public ModelItem Clone()
		{
			var ret = new ModelItem();
			if(name != null)
			{
				ret.name = (string)name.Clone();
			}
			ret.position = position;
			ret.rotaion = rotaion;
			ret.scale = scale;
            if (clipname != null)
            {
                ret.clipname = (string)clipname.Clone();
            }

			return ret;
		}
	}
    /// <summary>
    /// Example: " Goblin (1) " is trimmed to "Goblin (1)", cut before '(' to "Goblin ", and trimmed
    /// again to "Goblin". Numbered scene copies therefore share one record.
    /// </summary>
    private static string _normalizeGameObjectName(GameObject go)
    {
        string name = go.name.Trim();
        if (name.Contains("("))
        {
            name = name.Substring(0, name.IndexOf('(')).Trim();
        }
        return name;
    }

    /// <summary>
    /// Reads the public field m_latestPlayed of the mock-play component through reflection and
    /// returns its ToString. Returns null when the object lacks the component, the field isn't
    /// found, or the value is null.
    /// </summary>
    private static string _getPlayingAnimation(GameObject go)
    {
        Component mockplay = go.GetComponent(m_CTE_MonsterMockPlay); //  CTE_MonsterMockPlay
        FieldInfo f = m_CTE_MonsterMockPlay.GetField("m_latestPlayed");
        if (f != null && mockplay != null)
        {
            var o = f.GetValue(mockplay);
            if (o != null)
            {
                return o.ToString();
            }
        }
        return null;
    }
	
	public static void SaveModelItem(GameObject go)
	{
		_init();
		
        // The key is the normalized name, so copies of one model overwrite a single record and the
        // last save wins. World position and rotation are stored, but scale is local.
        string name = _normalizeGameObjectName(go);

        int index = m_saveData.m_modelItems.FindIndex(d => d.name == name);
        ModelItem item = index >= 0 ? m_saveData.m_modelItems[index] : new ModelItem();

        item.name = name;
        item.position = go.transform.position;
        item.rotaion = go.transform.rotation;
        item.scale   = go.transform.localScale;
        item.clipname = _getPlayingAnimation(go);

        if (index < 0)
        {
            m_saveData.m_modelItems.Add(item);
        }
        else
        {
            m_saveData.m_modelItems[index] = item;
        }
        Save_workingFile();
	}
	
	/// <summary>
	/// Restores only the transform; the saved clip name isn't applied here.
	/// </summary>
	public static void LoadModelItem(GameObject go)
	{
		_init();
		
        string name = _normalizeGameObjectName(go);
		var item = m_saveData.m_modelItems.Find(d => d.name == name);
		if(item == null)
		{
			return ;
		}
		go.transform.position = item.position;
		go.transform.rotation = item.rotaion ;
		go.transform.localScale = item.scale;
	}
	
	public static void SaveModelSet(string setname, GameObject root)
	{
		_init();
		
		// A null or empty set name throws before anything is recorded.
		if(string.IsNullOrEmpty(setname))
		{
			throw new Exception();
		}

        int index = m_saveData.m_enemySetItems.FindIndex(d => d.name == setname);
		// A fresh set is built every time, so an existing set with this name is replaced whole
		// rather than merged.
		var set = new EnemySetItem();
        set.name = setname;
        set.modelItems = new List<ModelItem>();

		
		// Only direct children are read. The check is activeSelf, so a child counts even when root
		// itself is inactive.
		for(int i=0;i<root.transform.childCount;i++)
		{
			var ctr = root.transform.GetChild(i);
			if(ctr.gameObject.activeSelf == false)
				continue;
			
			var go = ctr.gameObject;
            string name = _normalizeGameObjectName(go);
			var item = new ModelItem();
			item.name = name;
			item.position = go.transform.position;
			item.rotaion = go.transform.rotation ;
			item.scale = go.transform.localScale;
			item.clipname = _getPlayingAnimation(go);

            set.modelItems.Add(item);
            
            
		}
		
        if (index < 0)
        {
            m_saveData.m_enemySetItems.Add(set);
        }
        else
        {
            m_saveData.m_enemySetItems[index] = set;
        }
        Save_workingFile();
	} 
	
	[Serializable]
	public class EnemySetItem
	{
		public string name;
        public List<ModelItem> modelItems;
	}
	
	/// <summary>
	/// Returns the stored instance itself, so changes to it alter m_saveData until the next reload.
	/// Returns null when no set has the name.
	/// </summary>
	public static EnemySetItem GetEnemySetItem(string name)
	{
		_init();
		var set = m_saveData.m_enemySetItems.Find(d=>d.name == name);
		if(set == null)
		{
			return null;
		}
		return set;
	}
	
	/// <summary>
	/// Names come back in stored order, which is insertion order except where a save replaced a set
	/// in place.
	/// </summary>
	public static string[] ListModelSet()
	{
		_init();
		List<string> ret = new List<string>();
		foreach(var d in m_saveData.m_enemySetItems)
		{
			ret.Add(d.name);
		}
		
		return ret.ToArray();
	}

    public static void DelesteSet(string s)
    {
        _init();
        var index = m_saveData.m_enemySetItems.FindIndex(d => d.name == s);
        if (index >= 0)
        {
            m_saveData.m_enemySetItems.RemoveAt(index);
        }
        // The file is written even when no set matched.
        Save_workingFile();

    }

}
