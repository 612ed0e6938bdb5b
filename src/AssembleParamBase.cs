/*
 * Holds a flat copy of a unit's id, level, LP, HP and combat stats, taken from a CHARADATA_AI
 * record, as a base that subclasses extend and fill through SetData.
 */
using UnityEngine;

using static Battle2AI.AIFightEngine;
using Battle2;

public class AssembleParamBase
{
	public long		l_id;
	
	public string	id;
	
	public int		level;
	
	public int		lp;
	
	public int		hp;
	
	public int		hp_max;
	
	public int		hit;
	
	public int		offense;
	
	public int		avoidance;
	
	public int		defense;
	
	public int		speed;
	
	public int		perception;
	
	public int		combat;

	public int		operation;

	public int		lucky;
	
	public AssembleParamBase () { }
	
	/// <summary>
	/// The id is stored twice, as the long l_id and as its decimal string id. hp always starts full
	/// at hp_max, whatever isTank is. Every combat stat is copied directly from userData.cparam.
	/// </summary>
	public virtual void SetData(CHARADATA_AI userData, bool isTank)
	{
		this.l_id = userData.id;
		this.id = userData.id.ToString();
		this.level = userData.level;
		this.lp = userData.lp;
		if(isTank)
		{
			this.hp_max = (int)userData.hp_max;
			this.hp = this.hp_max;
		}
		else
		{
			this.hp_max = (int)userData.hp_max;
			this.hp = this.hp_max;
		}
		this.hit = userData.cparam.hit;
		this.offense = userData.cparam.offense;
		this.avoidance = userData.cparam.avoidance;
		this.defense = userData.cparam.defense;
		this.speed = userData.cparam.speed;
		this.perception = userData.cparam.perception;
		this.combat = userData.cparam.combat;
		this.operation = userData.cparam.operation;
		this.lucky = userData.cparam.lucky;
	}

}
