/*
 * Plays the gacha draw animation for each item of a NReq_gacha_exec_gacha result and shows the
 * drawn item. Initialize loads the hit movie clip and wires a frame script that picks a rare,
 * super rare or ultra rare hit sequence from the current item's rarity. SetParamBeforeStartPanel
 * must store the result before the panel starts; UIPanelControlerStart then calls Play. Clicks go
 * through close, which plays the next item or hands the result to the parent. MetalTicketFrameDrag
 * turns a horizontal drag into one page change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;
using pumpkin.geom;

public class LotteryResultView : PanelManagerConnector
{
	private const bool HIT_UR = false;
	
	private const string ARROW_NORMAL = "normal";
	private const string ARROW_GOLD = "golden";
    
	public PanelManagerConnectorOfLottery parent;
	public UIMovieClipBehaviour uiMovieClipBehaviour;
	public Collider2D mcCollider;
	[Space(5)]
	public LotteryNewIcon m_newIcon;
	private ML_UIPanelControler m_icon_panel;
	
	[Header("ItemViewer")]
	public GarageItemViewer m_item_viewer;
	
	private NReq_gacha_exec_gacha.ResponseData res; //抽選結果
    private int drawItemNumber; //何個目か
	
	/// <summary>
	/// Reads through res, so it and rarity fail if used before SetParamBeforeStartPanel or after
	/// UIPanelControlerEnd clears res.
	/// </summary>
	private NR_parts_drop_item[] drawItems
	{
		get{return res.draw_items;}
	}
	
	private int rarity
	{
		get{return drawItems[drawItemNumber].rarity;}
	}
	
	private void Awake()
	{
		var p = GetComponent<ML_UIPanelControler>();
		// Once the panel has hidden, the movie object is deactivated; the new-item icon starts
		// hidden until RefleshView shows it.
		p.m_OnAfterHide.Add(() => {
			uiMovieClipBehaviour.gameObject.SetActive(false);
		});
		m_icon_panel = m_newIcon.GetComponent<ML_UIPanelControler>();
		m_icon_panel.QuickHide();
	}
	
	public void Initialize(Action callback = null)
	{
		// Clicks on the movie are blocked by disabling the collider until Play turns it back on.
		mcCollider.enabled = false;
		if(callback == null)
		{
			callback = (() => {});
		}
		if(!uiMovieClipBehaviour.isLoadingComplete)
		{
			StartCoroutine(LoadMovie(callback));
		}
		else
		{
			callback();
		}
	}
	
	private IEnumerator<YieldInstruction> LoadMovie(Action callback)
	{
		bool isLoadCompleteMovieClip = false;
		// The completion callback runs once the clip is loaded: it stops every clip and registers
		// the "hit" frame script that chooses the hit sequence.
		uiMovieClipBehaviour.LoadFromAssetBundle("15_metalShop", "s_mc_hit", () =>
		{
			isLoadCompleteMovieClip = true;
			uiMovieClipBehaviour.movieClipBehaviour.movieClip.stopAll();
			getMovieClip().addFrameScript("hit", (CEvent e) =>
			{
				AudioManager.PlaySE("se_095");
				var mc_lottery = getMovieClip().getChildByName<MovieClip>("m_mc_lottery");
				// Rarity 5 or more plays from the frame after the ultraRare label, 4 from the
				// frame after superRare, lower plays the rare label; each branch's hit clip calls
				// RefleshView at frame 40 via setHitAction.
				if(rarity >= 5)
				{
					int target = mc_lottery.getFrameLabel("ultraRare") + 1;
					mc_lottery.gotoAndPlay(target);
					var greatHit = getMovieClip().getChildByPath<MovieClip>("m_mc_lottery/m_mc_greatHit");
					if(greatHit != null)
					{
						setHitAction(greatHit);
						var mc_big = greatHit.getChildByName<MovieClip>("m_mc_big");
						var mc_normal = mc_big.getChildByName<MovieClip>("m_mc_normal03");
						mc_normal.gotoAndStop("01");
						mc_normal.getChildByPath<MovieClip>("m_mc_hitArrow01").gotoAndStop(ARROW_GOLD);
                        mc_normal.getChildByPath<MovieClip>("m_mc_hitArrow02").gotoAndStop(ARROW_GOLD);
                        var mc_spark = mc_normal.getChildByName<MovieClip>("m_mc_spark");
                        if(mc_spark != null)
                        {
                            mc_spark.gotoAndPlay(1);
                        }
						greatHit.addFrameScript(10, delegate(CEvent evt){
							AudioManager.PlaySE("se_102");
						});
					}
				}
				else if(rarity >= 4)
				{
					int target = mc_lottery.getFrameLabel("superRare") + 1;
					mc_lottery.gotoAndPlay(target);
					var bigHit = getMovieClip().getChildByPath<MovieClip>("m_mc_lottery/m_mc_bigHit");
					if(bigHit != null)
					{
						setHitAction(bigHit);
						var mc_big = bigHit.getChildByName<MovieClip>("m_mc_big");
						const int num = 3;
						mc_big.gotoAndStop("0" + num);
						var mc_normal = mc_big.getChildByName<MovieClip>("m_mc_normal0" + num);
						mc_normal.gotoAndPlay(1);
						mc_normal.getChildByName<MovieClip>("m_mc_hitArrow01").gotoAndStop(ARROW_GOLD);
						mc_normal.getChildByName<MovieClip>("m_mc_hitArrow02").gotoAndStop(ARROW_GOLD);
                        var mc_spark = mc_normal.getChildByName<MovieClip>("m_mc_spark");
                        if(mc_spark != null)
                        {
                            mc_spark.gotoAndPlay(1);
                        }
						bigHit.addFrameScript(10, delegate(CEvent evt){
							AudioManager.PlaySE("se_102");
						});
					}
				}
				else
				{
					mc_lottery.gotoAndPlay("rare");
					var normalHit = getMovieClip().getChildByPath<MovieClip>("m_mc_lottery/m_mc_normalHit");
					if(normalHit != null)
					{
						setHitAction(normalHit);
						var mc_normal = normalHit.getChildByName<MovieClip>("m_mc_normal");
						// num selects both the frame label and the child clip, e.g. 2 gives label
						// 02 and child m_mc_normal02.
						int num = MathUtil.RandomRange(1,4);
						mc_normal.gotoAndStop("0" + num);
						var mc_bar = mc_normal.getChildByName<MovieClip>("m_mc_normal0" + num);
						mc_bar.gotoAndPlay(1);
						mc_bar.getChildByName<MovieClip>("m_mc_hitArrow01").gotoAndStop(ARROW_NORMAL);
						mc_bar.getChildByName<MovieClip>("m_mc_hitArrow02").gotoAndStop(ARROW_NORMAL);
                        var mc_spark = mc_bar.getChildByName<MovieClip>("m_mc_spark");
                        if(mc_spark != null)
                        {
                            mc_spark.gotoAndPlay(1);
                        }
						normalHit.addFrameScript(10, delegate(CEvent evt){
							AudioManager.PlaySE("se_102");
						});
					}
				}
				mc_lottery.addFrameScript(45, delegate(CEvent se_r){
					AudioManager.PlaySE("se_103");
				});
				mc_lottery.addFrameScript(135, delegate(CEvent se_sr){
					AudioManager.PlaySE("se_104");
				});
				mc_lottery.addFrameScript(225, delegate(CEvent se_ur){
					AudioManager.PlaySE("se_104");
				});
			});
		});
		while(!isLoadCompleteMovieClip)
		{
			yield return null;
		}
		
		if(callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Must be called before the panel starts; it resets to the first item and hides the movie
	/// until Play.
	/// </summary>
	public void SetParamBeforeStartPanel(NReq_gacha_exec_gacha.ResponseData res)
	{
		this.res = res;
		this.drawItemNumber = 0;
		
		uiMovieClipBehaviour.movieClipBehaviour.movieClip.visible = false;
	}

	protected override void UIPanelControlerStart()
	{
		// drawItemNumber must still be 0 and res set, so every showing needs a result passed in;
		// Initialize must have loaded the movie.
		if(drawItemNumber != 0 || res == null)
		{
			throw new Exception("表示する為の結果が引き渡されていない");
		}
		
		if(!uiMovieClipBehaviour.isLoadingComplete)
		{
			throw new Exception("背景ムービーのロードが未完了");
		}
		
		drawItemNumber = 0;
		uiMovieClipBehaviour.movieClipBehaviour.movieClip.visible = false;
		
		Play();
	}

	protected override void UIPanelControlerEnd()
	{
		res = null;
		if(uiMovieClipBehaviour != null)
		{
			uiMovieClipBehaviour.gameObject.SetActive(false);
			uiMovieClipBehaviour.movieClipBehaviour.movieClip.visible = false;
			uiMovieClipBehaviour.movieClipBehaviour.movieClip.stop();
		}
	}
	
	public void Play()
	{
		var mc = getMovieClip();
		uiMovieClipBehaviour.gameObject.SetActive(true);
		mc.visible = true;
		// An 11-draw uses the short approach sequence, a single draw the long one; the collider
		// comes on so clicks can advance.
		if(res.is11Gacha)
		{
			mc.gotoAndPlay("short");
			mc.getChildByName<MovieClip>("m_mc_approach_short").gotoAndPlay(1);
		}
		else
		{
			mc.gotoAndPlay("long");
			mc.getChildByName<MovieClip>("m_mc_approach_normal").gotoAndPlay(1);
		}
		uiMovieClipBehaviour.Play();
		mcCollider.enabled = true;
	}

	private void RefleshView()
	{
		if(res == null)
		{
			return;
		}
		// Type 1 results are items shown as a model, type 2 voice packs shown by a rarity model;
		// other types skip the viewer but still get jingle and icon.
		switch(res.mst_gacha.type)
		{
		case 1:
			IItemPropertyMaster mst_data = AppUtility.GetIItemPropertyMaster (drawItems [drawItemNumber].item_id);
			m_newIcon.SetItemParam (mst_data);
			m_item_viewer.CreateModel (drawItems [drawItemNumber].item_id);
			break;
		case 2:
			NR_parts_mst_voice_pack mst_voice = Global.param.master.GetMstVoicePackData (drawItems [drawItemNumber].item_id, true);
			m_newIcon.SetVoiceParam (mst_voice);
			m_item_viewer.CreateVoiceModel (rarity);
			break;
		}
		if(rarity>=4)
		{
			AudioManager.PlayJNG("jng_008");
		}else{
			AudioManager.PlayJNG("jng_007");
		}
		m_icon_panel.Show();
	}

	private MovieClip getMovieClip()
	{
		return uiMovieClipBehaviour.movieClipBehaviour.movieClip;
	}
	
	/// <summary>
	/// Restarts the hit clip and calls RefleshView at its frame 40, which is when the drawn item
	/// appears.
	/// </summary>
	private void setHitAction(MovieClip mc)
	{
		mc.gotoAndPlay(1);
		mc.addFrameScript(40, (CEvent e) =>
		{
			RefleshView();
		});
	}
	
	private void close(bool is_skip)
	{
		m_item_viewer.DestroyModel();
		m_icon_panel.Hide();
		
		// A single draw always goes to the single result view. For an 11-draw, skip or passing the
		// last item ends it: with 11 draw_items, closing index 10 makes drawItemNumber 11.
		if(!res.is11Gacha)
		{
			parent.GotoResultSingle(res);
			mcCollider.enabled = false;
			return;
		}
		
		drawItemNumber++;
		if(is_skip || drawItemNumber >= drawItems.Length)
		{
			parent.GotoResultAll(res);
			mcCollider.enabled = false;
			return;
		}
		else
		{
			Play();
			return;
		}
	}
	
	public void OnClickSwf()
	{
		if(uiMovieClipBehaviour == null || !uiMovieClipBehaviour.isLoadingComplete)
		{
			return;
		}
		var mc = uiMovieClipBehaviour.movieClipBehaviour.movieClip;
		var mc_lottery = mc.getChildByPath<MovieClip>("m_mc_lottery");
		if(mc_lottery != null)
		{
			// The hit clip is chosen from the lottery clip's current label, defaulting to the
			// normal hit for rare or any other label; the click only advances once that clip has
			// stopped playing.
			string mc_hit_name = "m_mc_normalHit";
			if(mc_lottery.currentLabel == "superRare")	mc_hit_name = "m_mc_bigHit";
			if(mc_lottery.currentLabel == "ultraRare")	mc_hit_name = "m_mc_greatHit";
			var mc_hit = mc_lottery.getChildByPath<MovieClip>(mc_hit_name);
			if(!mc_hit.isPlaying)
			{
				close(false);
			}
		}
	}

	public void OnClickSkip()
	{
		if(uiMovieClipBehaviour == null || !uiMovieClipBehaviour.isLoadingComplete)
		{
			return;
		}
		// Skip ends an 11-draw at once, while a single draw still goes to its single result view.
		close(true);
	}
}

/// <summary>
/// Turns a drag into at most one page change: a per-call horizontal delta above 30 goes to the
/// previous page, below -30 to the next.
/// </summary>
public class MetalTicketFrameDrag : MonoBehaviour {

    public ML_UIPageChange pager;

    private bool isDrag;
    private bool isPageChange;

    void OnDragStart()
    {
        isPageChange = false;
        isDrag = true;
    }

    void OnDrag(Vector2 delta)
    {
        if (isDrag && !isPageChange)
        {
            if(delta.x > 30)
            {
                pager.onPrev();
                isPageChange = true;
            }
            if (delta.x < -30)
            {
                pager.onNext();
                isPageChange = true;
            }
        }
    }

    void OnDragOut(GameObject draggedObject)
    {
        isDrag = false;
    }


}
