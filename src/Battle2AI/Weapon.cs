/*
 * Steps through every character weapon model name read once from Battle2DB. A shared index is
 * advanced with wrap-around by NextModel and moved to a named model by SetModel when that name
 * exists.
 */
using System;
using Ionic.Zlib;
using Battle2AI;
using UnityEngine;

namespace Battle2AI
{
	[Obsolete("デバッグ用です。いつかは廃止する。")]
	public class Weapon
	{
		public static int m_idx = 0;
		public static string[] m_models
		{
			get
			{
				if(__models == null)
					__models = Battle2DB.Get_mst_character_weapon_all_models();
				return __models;
			}
		}
		static string[] __models = null;
		
		public static string NextModel()
		{
			m_idx = (m_idx + m_models.Length + 1) % m_models.Length;
			return m_models[m_idx];
		}
		
		public static string m_curMdel { get{ return m_models[m_idx]; } }
		
		public static void SetModel(string name)
		{
			int ff = Array.FindIndex(m_models, i=>i == name);
			if(ff >= 0)
				m_idx = ff;
		}
	}
}
