/*
 * Saves and loads per-map lists of items, each with an id and blocked and block-sign flags, in
 * PlayerPrefs as Base64-encoded XML. The state machine holds only empty idle and start states.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class MapEffect_Route : MonoBehaviour {
	private SimpleStateMachine m_sm;

	[System.Serializable]
	public class SaveItem
	{
		public string id;
		public bool isBlocked;
		public bool hasBlockSign;
	}
	[System.Serializable]
	public class SaveData
	{
		/// <summary>
		/// XmlSerializer skips this private field, so only items is stored.
		/// </summary>
		string mapName;
		public System.Collections.Generic.List<SaveItem>items;
	}

	private void _Save(SaveData sd, string mapname) {
		var ms = new MemoryStream();
		var xs = new XmlSerializer(typeof(SaveData));
		xs.Serialize(ms, sd);
		string result = System.Convert.ToBase64String(ms.ToArray());
		
		PlayerPrefs.SetString("MapEffect_Route_" + mapname, result);
	}

	private SaveData _Load(string mapname) {
		string result;

		try {
			result = PlayerPrefs.GetString("MapEffect_Route_" + mapname);
			
			byte[] data = System.Convert.FromBase64String(result);
			var ms = new MemoryStream(data);
			var xs = new XmlSerializer(typeof(SaveData));
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are rejected and no external resources are resolved while parsing.
			settings.ProhibitDtd = true;
			settings.XmlResolver = null;
			SaveData sd2 = (SaveData)xs.Deserialize(XmlReader.Create(ms, settings));
			
			return sd2;
		}
		catch {
			return null;
		}
	}
	
	// Use this for initialization
	void Start () {
		m_sm = new SimpleStateMachine();
		m_sm.Goto(S_IDLE);
	}
	
	// Update is called once per frame
	void Update () {
		m_sm.Update();
	}

	void S_IDLE(bool bFirst) {

	}
	void S_START(bool bFirst) {

	}
}
