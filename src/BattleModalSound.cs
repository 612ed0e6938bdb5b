
/// <summary>
/// Shows and edits the battle sound settings, with indexes 0, 1 and 2 of both arrays and of the
/// saved data meaning BGM, SE and Voice. Start loads the saved SoundData, sets each toggle from its
/// use flag and each slider from the category's current volume. A toggle click is recorded by
/// onClick and applied in the next Update: an enabled category gets its stored volume and a
/// disabled one gets 0. Slider moves always store the new volume but apply it only while that
/// category is enabled. onClose saves the data and then closes the modal.
/// </summary>
public class BattleModalSound : UIModalPassingData
{
	public UIButton[] m_bt_on = new UIButton[3];

	public UISlider[] m_sl_volume = new UISlider[3];

	private UIButton m_click;

	private SoundData m_sound_data;

	public void Start()
	{
		m_sound_data = AudioManager.LoadSoundData();
		for (int i = 0; i < 3; i++)
		{
			UIToggle component = m_bt_on[i].GetComponent<UIToggle>();
			component.value = m_sound_data.soundUseFlgs[i];
		}
		m_sl_volume[0].value = AudioController.GetCategoryVolume(AudioManager.AUDIO_TYPE.BGM);
		m_sl_volume[1].value = AudioController.GetCategoryVolume(AudioManager.AUDIO_TYPE.SE);
		m_sl_volume[2].value = AudioController.GetCategoryVolume(AudioManager.AUDIO_TYPE.Voice);
	}

	public void Update()
	{
		// A click is handled once and then cleared below, so the volume isn't set again on every
		// frame.
		if (m_click != null)
		{
			for (int i = 0; i < m_bt_on.Length; i++)
			{
				// The clicked button is found by GameObject name, so the three buttons need
				// distinct names.
				if (m_bt_on[i].name == m_click.name)
				{
					UIToggle component = m_click.GetComponent<UIToggle>();
					if (i == 0)
					{
						if (component.value)
						{
							AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.BGM, m_sound_data.soundVlaues[0]);
						}
						else
						{
							AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.BGM, 0f);
						}
					}
					else if (i == 1)
					{
						if (component.value)
						{
							AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.SE, m_sound_data.soundVlaues[1]);
						}
						else
						{
							AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.SE, 0f);
						}
					}
					else if (component.value)
					{
						AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.Voice, m_sound_data.soundVlaues[2]);
					}
					else
					{
						AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.Voice, 0f);
					}
					// The stored flag is what onSlider checks before applying a new volume.
					m_sound_data.soundUseFlgs[i] = component.value;
					break;
				}
			}
			m_click = null;
		}
	}

	public void onClick()
	{
		m_click = UIButton.current;
	}

	public void onClose()
	{
		AudioManager.SaveSoundData(m_sound_data);
		base.modal.Close();
	}

	public void onSlider()
	{
		UIProgressBar current = UIProgressBar.current;
		for (int i = 0; i < m_sl_volume.Length; i++)
		{
			// The moved slider is also matched by name; if no name matches, nothing changes.
			if (m_sl_volume[i].name == current.name)
			{
				if (i == 0)
				{
					if (m_sound_data.soundUseFlgs[i])
					{
						AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.BGM, current.value);
					}
					// The value is stored even while the category is off, so turning it back on
					// restores this level instead of 0.
					m_sound_data.soundVlaues[0] = current.value;
				}
				else if (i == 1)
				{
					if (m_sound_data.soundUseFlgs[i])
					{
						AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.SE, current.value);
					}
					m_sound_data.soundVlaues[1] = current.value;
				}
				else
				{
					if (m_sound_data.soundUseFlgs[i])
					{
						AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.Voice, current.value);
					}
					m_sound_data.soundVlaues[2] = current.value;
				}
				break;
			}
		}
	}

	private enum TYPE
	{
		BGM,
		SE,
		VOICE,
		MAX
	}
}
