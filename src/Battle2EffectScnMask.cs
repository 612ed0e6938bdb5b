using UnityEngine;
using Battle2;

/// <summary>
/// Component wrapper that creates the screen mask effect under this transform and drives its Update
/// every frame.
/// </summary>
public class Battle2EffectScnMask : MonoBehaviour {
    private EffectScnMask m_mask;
	
    // Use this for initialization
    void Start () {
		m_mask = EffectScnMask.Create(transform, this);
    }
    
    // Update is called once per frame
    void Update () {
        m_mask.Update();
    }
    
    public void Play () {
        m_mask.ShowUp();
    }
    
    public void Hide () {
        m_mask.Hide();
    }

	public bool IsPlaying() {
		return m_mask.IsPlay();
	}
}
