/*
 * Holds one shell type's equipped count, stock count and equip cap; the cap adds the equipped
 * count to the passed maximum, so a maximum of 10 with 4 equipped gives 14.
 */
using UnityEngine;

public class ShellChengeData {
    public string id;
    public int num;             // 装備しているの数
    public int maxSum;          // 最大で装備できる数
    public int stockNum;        // 足りない時に必要な数

    public ShellChengeData(string inId, int inNum , int inStock , int inMaxSum)
    {
        id = inId;
        num = inNum;                    // 装備してる弾数はイコールで渡す　＋で渡すとｽﾄｯｸから持ってかない
        stockNum = inStock;
        maxSum = inMaxSum + num;
    }
}
