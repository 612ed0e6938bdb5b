/*
 * Modal that refills ammunition for each tank returned by the connector. On open it sums each
 * tank's missing bullets across its parts and prices them at 5 per bullet. It shows the total and
 * disables OK when the total is zero. On confirm it sends one refill request per tank in order,
 * waiting for each callback. Afterwards it stores the last returned user params and shows a
 * completion alert whose callback closes the modal. A state machine idles in _wait and is ticked
 * every frame.
 */
using UnityEngine;
using UniLinq;
using System.Collections;
using System.Collections.Generic;

public class ModalFullService : WaitOpenUIModal 
{
	public UIButton m_BtnOK;
	public UILabel m_TxPrice;

	private UIModalManager m_ModalManager;

	private SimpleStateMachine m_StateMachine;
	private FullServiceData m_FullServiceData;

	private readonly string CTX_FULL_COMP = "全ての弾薬が満タンになりました。";
	private readonly string CTX_FULL_GOLD_ERROR = "満タンにするための所持金が不足しています";

	protected override IEnumerator Processing()
	{
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

		m_FullServiceData = new FullServiceData();
		var TankAndParts = PanelManagerConnectorOfFullService.GetTankAndParts(false);
		
		TankAndParts.Do(tap =>
		{
			// UserTankIdList and PriceList are filled together, so index i in both refers to the
			// same tank.
			m_FullServiceData.UserTankIdList.Add(tap.user_tank.user_tank_id);
			// Parts holding 3 of 10 and 8 of 10 bullets miss 9 in total, priced at 45.
			var sum = tap.user_parts.Sum(parts => parts.bullet_num_max - parts.bullet_num);
			m_FullServiceData.PriceList.Add(sum * 5);
		});

		int total = _getTotalPrice();
		if (total <= 0)
		{
			m_TxPrice.text = "0";
			m_BtnOK.isEnabled = false;
		}
		else
		{
			m_TxPrice.text = total.ToString();
		}

		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);



		yield break;
	}

	public void OnYesClick()
	{
		int total = _getTotalPrice();

		// The comparison is strict, so a total exactly equal to the held gold gets the
		// not-enough-gold alert.
		if (total < Global.param.user.user_param.gold)
		{
			StartCoroutine(_fullServiceExec());
		}
		else
		{
			m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(CTX_FULL_GOLD_ERROR, null, UIModalGeneralPurposeFlags.Caution);
		}
	}

	IEnumerator _fullServiceExec()
	{
		MLLoading.Show();
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

		bool bLoop = true;
		var count = 0;
		NR_parts_user_param userParam = null;


		while (bLoop)
		{
			// Stops once every tank index has been requested.
			if (count >= m_FullServiceData.UserTankIdList.Count)
			{
				bLoop = false;
				break;
			}

			var bWait = true;
			var bError = false;

			var reqBulletAll = new NReq_shop_add_bullet_all();

			reqBulletAll.start(m_FullServiceData.UserTankIdList[count], m_FullServiceData.PriceList[count], res =>
				{
					if (!ErrorCheck.ResponceErrorCheck(res.header))
					{
						bWait = false;
						userParam = res.user_param;
						Global.param.user.SetUserTankPartsList(res.user_tank_parts);
					}
					else
					{
						// On error the loading screen and blocker are dropped, and the wait
						// is released so the sequence ends.
						MLLoading.Hide();
						InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
						bError = true;
						bWait = false;
					}
					
				});

			// Checked once per frame until the request callback clears the flag.
			while (bWait)
			{
				yield return null;
			}

			// After an error, no requests are sent for the remaining tanks and the user params are
			// not stored.
			if (bError)
			{
				yield break;
			}




			count++;
		}

		// Holds only the last successful response; with no tanks it is still null here.
		Global.param.user.SetUserParam(userParam);

		MLLoading.Hide();
		InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
		m_ModalManager.GetComponent<UIModalGeneralPurpose>().
			Alert( CTX_FULL_COMP  , () => 
			{
				this.GetComponent<UIModal>().Close();
			} );
	}

	void _wait( bool i_bFirst )
	{

	}

	void Update()
	{
		m_StateMachine.Update();
	}


	int _getTotalPrice()
	{
		// Returns -1 when Processing has not yet built the price data.
		if (m_FullServiceData == null)
			return -1;

		var total = 0;
		m_FullServiceData.PriceList.Do(price =>
			{
				total += price;
			});

		return total;
	}


	public class FullServiceData
	{
		public FullServiceData()
		{
			UserTankIdList = new List<long>();
			PriceList = new List<int>();
		}

		public List<long> UserTankIdList {get;set;}
		public List<int> PriceList { get; set; }
	}
}
