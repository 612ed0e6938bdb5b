/// <summary>
/// Pairs an enemy's master record, or a wanted record plus its enemy master, with the player's
/// record for that enemy, and sets is_new while that record's is_check is 0. Both constructors and
/// UpdateParam end in updateParam, and when no player record is found is_new keeps its previous
/// value.
/// </summary>
public class HunterOfficeEnemyData
{
	public NR_parts_mst_enemy		mst_enemy;
	public NR_parts_user_enemy		user_enemy;
	public NR_parts_mst_wanted		mst_wanted;
	public bool						is_new;

	public HunterOfficeEnemyData( NR_parts_mst_enemy i_mst_enemy )
	{
		is_new = false;
		mst_enemy = i_mst_enemy;
		
		updateParam( mst_enemy.enemy_id );
	}

	public HunterOfficeEnemyData( NR_parts_mst_wanted i_mst_wanted )
	{
		is_new = false;
		mst_wanted = i_mst_wanted;
		mst_enemy = Global.param.master.GetMstEnemyData(mst_wanted.enemy_id, true);

		updateParam( mst_wanted.enemy_id );
	}

	public void UpdateParam()
	{
		if( mst_enemy != null ) {
			updateParam( mst_enemy.enemy_id );
		}
		else if( mst_wanted != null ) {
			updateParam( mst_wanted.enemy_id );
		}
	}

	public void updateParam( string enemy_id )
	{
		user_enemy = Global.param.user.GetUserEnemyDataByEnemyId(enemy_id, false);
		if( user_enemy != null ) {
			is_new = ( user_enemy.is_check == 0 );
		}
	}
}
