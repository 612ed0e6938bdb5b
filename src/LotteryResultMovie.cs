/*
 * Plays the bow-and-arrow draw animation before the results are shown. The start coroutine waits
 * for the result view to initialize, then loads the clip from an asset bundle and plays its wait
 * state. A drag start pulls the bow and loops a pull sound from Update. A drag end fires the
 * arrows, colors each gold or normal by rarity, and hides the curtain at the shoot frame. Five
 * frames before the end, it asks the parent to open the view panel. SetParamBeforeStartPanel must
 * supply the response and view before start.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using pumpkin.display;

public class LotteryResultMovie : PanelManagerConnectorForCoroutine
{
	private const string ARROW_NORMAL = "normal";

	private const string ARROW_GOLD = "golden";

	private const string TYPE_NORMAL = "01";

	private const string TYPE_VOICE = "02";

	public PanelManagerConnectorOfLottery parent;

	/// <summary>
	/// Set by Play from the response; it selects the eleven-arrow animation and the pull sound.
	/// </summary>
	private bool isElevenTimes;

	public UIMovieClipBehaviour uimc;

	public Collider2D mcCollider;

	private NReq_gacha_exec_gacha.ResponseData res;

	private LotteryResultView resultView;

	/// <summary>
	/// Set once the arrows are fired, so OnDragEndSwf acts once per draw; a new drag start clears
	/// it.
	/// </summary>
	private bool bArrowStart;

	/// <summary>
	/// True between drag start and drag end; while set, Update replays the pull sound whenever no
	/// sound effect is playing, which makes it loop.
	/// </summary>
	private bool isPull;

	private void Awake()
	{
		ML_UIPanelControler component = GetComponent<ML_UIPanelControler>();
		// Hides the clip object after the panel hides; InitMovie turns it on again.
		component.m_OnAfterHide.Add(delegate
		{
			uimc.gameObject.SetActive(false);
		});
	}

	private void Update()
	{
		if (isPull && !AudioManager.IsPlaySE())
		{
			AudioManager.PlaySE((!isElevenTimes) ? "se_092" : "se_096");
		}
	}

	public void SetParamBeforeStartPanel(NReq_gacha_exec_gacha.ResponseData res, LotteryResultView resultView)
	{
		this.res = res;
		this.resultView = resultView;
	}

	protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
		IEnumerator<YieldInstruction> itr = InitMovie();
		while (itr.MoveNext())
		{
			yield return itr.Current;
		}
		// The load callback clears gate, so the start coroutine does not finish until the clip is
		// loaded and playing.
		bool gate = true;
		Load(delegate
		{
			Play(res.is11Gacha);
			gate = false;
		});
		while (gate)
		{
			yield return new WaitForEndOfFrame();
		}
	}

	protected override IEnumerator<YieldInstruction> UIPanelControlerEnd()
	{
		res = null;
		resultView = null;
		parent.RefleshGlobalParamView();
		yield break;
	}

	private IEnumerator<YieldInstruction> InitMovie()
	{
		bool loadResultViewComplete = false;
		uimc.gameObject.SetActive(true);
		mcCollider.enabled = false;
		// The panel stays transparent and the clip takes no input until Play sets alpha to 1 and
		// enables the collider.
		GetComponent<UIPanel>().alpha = 0f;
		resultView.Initialize(delegate
		{
			loadResultViewComplete = true;
		});
		while (!loadResultViewComplete)
		{
			yield return new WaitForEndOfFrame();
		}
	}

	public void Load(System.Action completeCallback)
	{
		// Input is blocked during the asset bundle load and released in its callback, before
		// completeCallback runs.
		InteractionBlocker.Start();
		uimc.LoadFromAssetBundle("15_metalShop", "s_mc_lottery", delegate
		{
			InteractionBlocker.End();
			if (completeCallback != null)
			{
				completeCallback();
			}
		});
	}

	public void Play(bool isElevenTimes = false)
	{
		this.isElevenTimes = isElevenTimes;
		isPull = false;
		mcCollider.enabled = true;
		GetComponent<UIPanel>().alpha = 1f;
		uimc.Play();
		global::pumpkin.display.MovieClip m = uimc.movieClipBehaviour.movieClip;
		// Label "01" is used for gacha type 1 and "02" for every other type; OnDragStartSwf picks
		// the head frames by the same rule.
		string text = ((res.mst_gacha.type != 1) ? "02" : "01");
		m.getChildByName<global::pumpkin.display.MovieClip>("m_mc_doncho01").gotoAndStop(text);
		m.getChildByName<global::pumpkin.display.MovieClip>("m_mc_doncho02").gotoAndStop(text);
		m.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_wait/m_mc_head").gotoAndPlay(text);
		global::pumpkin.display.MovieClip movieClip = m.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_wait/m_mc_headphone");
		movieClip.getAllChildren().Do(delegate(global::pumpkin.display.DisplayObject e)
		{
			// Headphone parts are visible only for type 2.
			e.visible = res.mst_gacha.type == 2;
		});
		// The curtain shows while waiting; the shoot frame script in OnDragEndSwf hides it.
		showCurtain(true);
	}

	/// <summary>
	/// Rarity comes from the item master for type 1 and from the drawn item for type 2. Any other
	/// type keeps the default of 4 and counts as SR. For example, type 2 with rarity 3 gives false
	/// and rarity 5 gives true.
	/// </summary>
	private bool isRaritySR(int index)
	{
		int num = 4;
		switch (res.mst_gacha.type)
		{
		case 1:
		{
			IItemPropertyMaster iItemPropertyMaster = AppUtility.GetIItemPropertyMaster(res.draw_items[index].item_id);
			num = iItemPropertyMaster.rarity;
			break;
		}
		case 2:
			num = res.draw_items[index].rarity;
			break;
		}
		return num >= 4;
	}

	private void setArrow(global::pumpkin.display.MovieClip mc, bool is_gold)
	{
		mc.gotoAndStop((!is_gold) ? "normal" : "golden");
	}

	public void OnDragStartSwf()
	{
		if (!(uimc == null) && uimc.isLoadingComplete)
		{
			global::pumpkin.display.MovieClip movieClip = uimc.movieClipBehaviour.movieClip;
			// The draw only starts when the clip is stopped on its "wait" label, so drags during
			// the animation are ignored.
			if (movieClip.currentLabel == "wait" && !movieClip.isPlaying)
			{
				movieClip.gotoAndPlay("gacha_start");
				global::pumpkin.display.MovieClip mc = movieClip.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_standby");
				string text = ((res.mst_gacha.type != 1) ? "02" : "01");
				if (isElevenTimes)
				{
					mc.gotoAndPlay("arrow11");
					global::pumpkin.display.MovieClip movieClip2 = mc.getChildByName<global::pumpkin.display.MovieClip>("m_mc_setArrow11");
					movieClip2.gotoAndPlay(1);
					movieClip2.getChildByName<global::pumpkin.display.MovieClip>("m_mc_head1").gotoAndStop(text);
					movieClip2.getChildByName<global::pumpkin.display.MovieClip>("m_mc_head2").gotoAndStop(text);
					global::pumpkin.display.MovieClip movieClip3 = movieClip2.getChildByName<global::pumpkin.display.MovieClip>("m_mc_headphone");
					movieClip3.getAllChildren().Do(delegate(global::pumpkin.display.DisplayObject e)
					{
						e.visible = res.mst_gacha.type == 2;
					});
					global::pumpkin.display.MovieClip movieClip4 = movieClip2.getChildByName<global::pumpkin.display.MovieClip>("m_mc_bow");
					movieClip4.gotoAndPlay(1);
					// Arrows are named m_mc_arrow01 to m_mc_arrow11, so index i maps to i + 1 in
					// two digits; for example, i = 0 gives m_mc_arrow01. Eleven drawn items are
					// read.
					for (int i = 0; i < 11; i++)
					{
						bool flag = isRaritySR(i);
						int num = i + 1;
						setArrow(movieClip4.getChildByName<global::pumpkin.display.MovieClip>(string.Format("m_mc_arrow{0:D2}", num)), flag);
					}
					AudioManager.PlaySE("se_096");
				}
				else
				{
					mc.gotoAndPlay("arrow01");
					global::pumpkin.display.MovieClip movieClip5 = mc.getChildByName<global::pumpkin.display.MovieClip>("m_mc_setArrow01");
					movieClip5.gotoAndPlay(1);
					movieClip5.getChildByName<global::pumpkin.display.MovieClip>("m_mc_head1").gotoAndStop(text);
					movieClip5.getChildByName<global::pumpkin.display.MovieClip>("m_mc_head2").gotoAndStop(text);
					global::pumpkin.display.MovieClip movieClip6 = movieClip5.getChildByName<global::pumpkin.display.MovieClip>("m_mc_headphone");
					movieClip6.getAllChildren().Do(delegate(global::pumpkin.display.DisplayObject e)
					{
						e.visible = res.mst_gacha.type == 2;
					});
					global::pumpkin.display.MovieClip movieClip7 = movieClip5.getChildByName<global::pumpkin.display.MovieClip>("m_mc_bow");
					movieClip7.gotoAndPlay(1);
					bool flag2 = isRaritySR(0);
					setArrow(movieClip7.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_arrow"), flag2);
					AudioManager.PlaySE("se_092");
				}
				// Re-arms OnDragEndSwf and starts the looping pull sound in Update.
				bArrowStart = false;
				isPull = true;
			}
		}
	}

	public void OnDragEndSwf()
	{
		if (!(uimc == null) && uimc.isLoadingComplete && !bArrowStart)
		{
			global::pumpkin.display.MovieClip swf = uimc.movieClipBehaviour.movieClip;
			global::pumpkin.display.MovieClip mc = swf.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_standby");
			if (mc != null)
			{
				bArrowStart = true;
				isPull = false;
				// Stopping sound effects ends the pull loop before the release sound; isPull is
				// already false, so Update does not restart it.
				AudioManager.StopSE();
				AudioManager.PlaySE("se_093");
				if (isElevenTimes)
				{
					global::pumpkin.display.MovieClip mc_set = mc.getChildByName<global::pumpkin.display.MovieClip>("m_mc_setArrow11");
					mc_set.gotoAndPlay("fire");
					mc_set.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_bow").gotoAndPlay("fire");
					for (int i = 0; i < 11; i++)
					{
						bool is_gold2 = isRaritySR(i);
						int num = i + 1;
						setArrow(mc_set.getChildByName<global::pumpkin.display.MovieClip>(string.Format("m_mc_arrow{0:D2}", num)), is_gold2);
					}
					// Runs when the set clip reaches its "shoot" label. The shot arrows are
					// separate clips from the nocked ones, so they are colored again before the
					// curtain is hidden.
					mc_set.addFrameScript(mc_set.getFrameLabel("shoot"), delegate
					{
						AudioManager.PlaySE("se_094");
						global::pumpkin.display.MovieClip movieClip = mc_set.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_shootArrow11");
						for (int l = 0; l < 11; l++)
						{
							bool is_gold3 = isRaritySR(l);
							int num3 = l + 1;
							// If a shot arrow has an inner m_mc_arrow child, that child is
							// colored; otherwise the numbered clip itself is.
							global::pumpkin.display.MovieClip childByPath = movieClip.getChildByPath<global::pumpkin.display.MovieClip>(string.Format("m_mc_arrow{0:D2}/m_mc_arrow", num3));
							if (childByPath != null)
							{
								setArrow(childByPath, is_gold3);
							}
							else
							{
								setArrow(movieClip.getChildByName<global::pumpkin.display.MovieClip>(string.Format("m_mc_arrow{0:D2}", num3)), is_gold3);
							}
						}
						showCurtain(false);
					});
					// Five frames before the set clip ends, input is disabled, every clip stops
					// and the parent opens the view panel with the same response.
					mc_set.addFrameScript(mc_set.getTotalFrames() - 5, delegate
					{
						mcCollider.enabled = false;
						swf.stopAll();
						parent.GotoViewPanel(res);
					});
				}
				else
				{
					global::pumpkin.display.MovieClip mc_set2 = mc.getChildByName<global::pumpkin.display.MovieClip>("m_mc_setArrow01");
					mc_set2.gotoAndPlay("fire");
					mc_set2.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_bow").gotoAndPlay("fire");
					bool is_gold = isRaritySR(0);
					setArrow(mc_set2.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_arrow/m_mc_arrow"), is_gold);
					mc_set2.addFrameScript(mc_set2.getFrameLabel("shoot"), delegate
					{
						AudioManager.PlaySE("se_094");
						setArrow(mc_set2.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_shootArrow01/m_mc_arrow"), is_gold);
						showCurtain(false);
					});
					mc_set2.addFrameScript(mc_set2.getTotalFrames() - 5, delegate
					{
						mcCollider.enabled = false;
						swf.stopAll();
						parent.GotoViewPanel(res);
					});
				}
			}
		}
	}

	private void showCurtain(bool f)
	{
		global::pumpkin.display.MovieClip movieClip = uimc.movieClipBehaviour.movieClip;
		// Only the first child of each curtain clip is toggled.
		movieClip.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_doncho01").getChildAt(0).visible = f;
		movieClip.getChildByPath<global::pumpkin.display.MovieClip>("m_mc_doncho02").getChildAt(0).visible = f;
	}
}
