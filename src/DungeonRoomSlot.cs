/*
 * Holds one room slot's TDMData; Init stores it, attaches the signal, and shows the signal only
 * when is_deposit is 0.
 */
using UnityEngine;

public class DungeonRoomSlot : MonoBehaviour
{
  public DungeoonRoomProfile.TDMData m_data { get; private set; }

    void Start ()
	{
	}

    // Update is called once per frame
	void Update ()
	{
	}

    // 初期化
    public void Init(
        CtrlSignal _signal
        , DungeoonRoomProfile.TDMData _data
        )
    {
        m_data = _data;
        m_data.SetSignal(_signal);

        if (m_data.is_deposit == 0)
        {
            m_data.GetSignal().Disp(true);
        }
	}

}
