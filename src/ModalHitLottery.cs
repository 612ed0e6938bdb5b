/*
 * Hit-lottery result modal. Processing only caches the modal manager, which it finds by object
 * name, and then finishes at once. OnCloseClick closes the UIModal on this object. The message
 * comes from UIPassingDataForHitLottery.Args.
 */
using System.Collections;

using pumpkin;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

using UnityEngine;

public class ModalHitLottery : WaitOpenUIModal
{
    /* cache member */
    UIModalManager m_ModalManager;

    /* public member フィールド*/

    //show()引数扱いだから、なんでも好きなデータ渡せる
    public UIPassingDataForHitLottery m_PassingData;

    protected override IEnumerator Processing()
	{
        //キャッシュ
        m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

        yield break;
	}

    /* methods はメソッド */
    /* 「おめでとう」モーダルクローズ */
    public void OnCloseClick()
    {
        GetComponent<UIModal>().Close();
    }
}
