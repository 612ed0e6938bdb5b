/*
 * Loads the sound and notification settings, mirrors them into toggles and sliders, applies
 * changes live, and saves them. Init reads SoundData from AudioManager and NoticeData from a local
 * file, shows them, and keeps both in mySoundData and myNoticeData. The handlers then edit those
 * objects in place. Save writes them back and sends the notification flags to the server. Sound
 * indexes 0, 1 and 2 are BGM, SE and Voice. The file also plays the opening movie and clears
 * caches before returning to the title scene.
 */
using UnityEngine;

/// <summary>
/// オプションUIクラス.
/// </summary>
public class OptionInnerUi : MonoBehaviour
{
    public UIModalGeneralPurpose generalModal;

    public UIToggle[] soundButtons;
    public UISlider[] soundSlaiders;
    public UIToggle[] noticeButtons;
    public UIPanel    m_MovieBackBlocker;

    /// <summary>
    /// Local file name used by LocalFileManager both to load and to save NoticeData.
    /// </summary>
    private string FileNames = "MyNoticeData";
    /// <summary>
    /// Set only by Init. Until then the sound handlers return early and the notice handlers skip
    /// writing, so changes made before Init are dropped.
    /// </summary>
    private SoundData mySoundData;
    private NoticeData myNoticeData;
    private InteractionServerNotification m_NotificationFlow;

    public void Init()
    {
        SoundData soundData = AudioManager.LoadSoundData();
        NoticeData noticeData = LocalFileManager.LoadBF<NoticeData>(FileNames);
        if (noticeData == null)
        {
            noticeData = new NoticeData();
        }
        else
        {
            // Saved data with fewer than four notification flags is replaced by a fresh
            // NoticeData, since Save reads indexes 0 to 3.
            if (noticeData.notificationFlgs.Length < 4)
            {
                noticeData = new NoticeData();
            }
        }
        // The loop bound comes from the saved data, not from the UI arrays. Element j of
        // soundButtons and soundSlaiders shows the same j of soundUseFlgs and soundVlaues, and
        // noticeButtons is filled the same way below.
        if (soundButtons != null && 0 < soundButtons.Length)
        {
            for (int i = soundData.soundUseFlgs.Length, j = 0; i > j; j++)
            {
                soundButtons[j].value = soundData.soundUseFlgs[j];
                soundSlaiders[j].value = soundData.soundVlaues[j];
            }
        }
        if (noticeButtons != null)
        {
            for (int i = noticeData.notificationFlgs.Length, j = 0; i > j; j++)
            {
                noticeButtons[j].value = noticeData.notificationFlgs[j];
            }
        }

        mySoundData = soundData;
        myNoticeData = noticeData;
    }

    public void Save()
    {
        AudioManager.SaveSoundData(mySoundData);
        LocalFileManager.SaveBF<NoticeData>(FileNames, myNoticeData);
        //設定内容をAPIに送る
        int event_flg = 0;
        if (myNoticeData.notificationFlgs[0])
        {
            event_flg = 1;
        }
        int sugoroku_flg = 0;
        if (myNoticeData.notificationFlgs[3])
        {
            sugoroku_flg = 1;
        }
        int title_set_flg = 0;
        if (myNoticeData.notificationFlgs[1])
        {
            title_set_flg = 1;
        }
        int tips_release_flg = 0;
        if (myNoticeData.notificationFlgs[2])
        {
            tips_release_flg = 1;
        }
        // Notifications with IDs 1 and 2 are cancelled on every save, before the IsTGS check, so
        // they are cleared even when nothing is sent.
        NotificationManager.CancellNotificationWithID(1);
        NotificationManager.CancellNotificationWithID(2);
        // With IsTGS true the settings stay saved locally but are not sent to the server.
        if (TGSManager.IsTGS())
        {
            return;
        }
        // A new InteractionServerNotification component is added for each save that reaches the
        // send. Input stays blocked and loading shown until its callback runs.
        m_NotificationFlow = gameObject.AddComponent<InteractionServerNotification>();
        InteractionBlocker.Start();
        MLLoading.Show();
        m_NotificationFlow.SendNotificationSetting(event_flg, sugoroku_flg, title_set_flg, tips_release_flg, () =>
        {
            InteractionBlocker.End();
            MLLoading.Hide();
        });
    }

    /// <summary>
    /// Turning BGM off sets the category volume to 0 but leaves soundVlaues[0] untouched, so
    /// turning it back on restores the last slider value. SeUse and VoiceUse do the same for
    /// indexes 1 and 2.
    /// </summary>
    public void BgmUse(bool flg)
    {
        if (mySoundData == null)
        {
            return;
        }
        if (flg)
        {
            AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.BGM, mySoundData.soundVlaues[0]);
        }
        else
        {
            AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.BGM, 0);
        }
        mySoundData.soundUseFlgs[0] = flg;
    }

    /// <summary>
    /// The stored value always follows the slider, but the live volume changes only while the
    /// toggle is on. For example, moving the slider to 0.4 with BGM off stores 0.4 and keeps the
    /// volume at 0 until BgmUse(true) applies 0.4.
    /// </summary>
    public void BgmValue(float value)
    {
        if (mySoundData != null)
        {
            mySoundData.soundVlaues[0] = value;
            if (mySoundData.soundUseFlgs[0])
            {
                AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.BGM, mySoundData.soundVlaues[0]);
            }
        }
    }

    public void SeUse(bool flg)
    {
        if (mySoundData == null)
        {
            return;
        }
        if (flg)
        {
            AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.SE, mySoundData.soundVlaues[1]);
        }
        else
        {
            AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.SE, 0);
        }
        mySoundData.soundUseFlgs[1] = flg;
    }

    public void SeValue(float value)
    {
        if (mySoundData != null)
        {
            mySoundData.soundVlaues[1] = value;
            if (mySoundData.soundUseFlgs[1])
            {
                AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.SE, mySoundData.soundVlaues[1]);
            }
        }
    }

    public void VoiceUse(bool flg)
    {
        if (mySoundData == null)
        {
            return;
        }
        if (flg)
        {
            AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.Voice, mySoundData.soundVlaues[2]);
        }
        else
        {
            AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.Voice, 0);
        }
        mySoundData.soundUseFlgs[2] = flg;
    }

    public void VoiceValue(float value)
    {
        if (mySoundData != null)
        {
            mySoundData.soundVlaues[2] = value;
            if (mySoundData.soundUseFlgs[2])
            {
                AudioController.SetCategoryVolume(AudioManager.AUDIO_TYPE.Voice, mySoundData.soundVlaues[2]);
            }
        }
    }

    /// <summary>
    /// FlendNotification, CampaignNotification, DevelopNotification and DecomNotification write
    /// flags 0, 3, 1 and 2 in memory only; Save writes them to disk and the server. The first two
    /// ignore input when IsTGS is true.
    /// </summary>
    public void FlendNotification(bool flg)
    {
        if (TGSManager.IsTGS())
        {
            return;
        }
        if (myNoticeData != null && myNoticeData.notificationFlgs != null)
        {
            if (0 < myNoticeData.notificationFlgs.Length)
            {
                myNoticeData.notificationFlgs[0] = flg;
            }
        }
    }

    public void CampaignNotification(bool flg)
    {
        if (TGSManager.IsTGS())
        {
            return;
        }
        if (myNoticeData != null && myNoticeData.notificationFlgs != null)
        {
            if (0 < myNoticeData.notificationFlgs.Length)
            {
                myNoticeData.notificationFlgs[3] = flg;
            }
        }
    }

    public void DevelopNotification(bool flg)
    {
        if (myNoticeData != null && myNoticeData.notificationFlgs != null)
        {
            if (0 < myNoticeData.notificationFlgs.Length)
            {
                myNoticeData.notificationFlgs[1] = flg;
            }
        }
    }

    public void DecomNotification(bool flg)
    {
        if (myNoticeData != null && myNoticeData.notificationFlgs != null)
        {
            if (0 < myNoticeData.notificationFlgs.Length)
            {
                myNoticeData.notificationFlgs[2] = flg;
            }
        }
    }

    public void PlayOpningMovie()
    {
        if (TGSManager.IsTGS())
        {
            return;
        }
        // Music stops and m_MovieBackBlocker is made opaque for the movie. The first callback
        // hides the blocker again and restarts "bgm_005", the same track MenuTopUi.Init plays.
        AudioManager.StopMusic(string.Empty);
        m_MovieBackBlocker.alpha = 1.0f;
        MoviePlayerController.Play(transform,
            () =>
            {
                m_MovieBackBlocker.alpha = 0.0f;
                AudioManager.PlayMusic("bgm_005", string.Empty);
            },
            // ムービー途中終了
            () =>
            {
                // While the movie is already paused this callback does nothing, so a repeat
                // request during the open dialog does not stack another dialog.
                if (MoviePlayerController.IsPause())
                {
                    return;
                }
                // The movie stays paused while the dialog is up. A yes answer finishes it and a no
                // answer resumes playback.
                MoviePlayerController.Pause(true);
                Component pasModal = UIStaticRoot.instance.m_ObjectPool.m_ModalManager
                                .GetComponent<UIModalGeneralPurpose>()
                                .Confirm(
                                    "ムービーをスキップしますか？",
                                    (res) =>
                                    {
                                        if (res)
                                        {
                                            MoviePlayerController.Finish();
                                        }
                                        else
                                        {
                                            MoviePlayerController.Pause(false);
                                        }
                                    },
                                    UIModalGeneralPurposeFlags.Default,
                                    true
                                );
                pasModal.gameObject.layer = 9;
            },
            MoviePlayerController.MovieType.Opning,
            true
        );
    }

    public void CleanCache()
    {
        // After confirmation, avatar and tank data are deleted, their loaders disposed and indexes
        // cleaned, and the Unity caches are cleared. The app then goes to TitleScene. All of this
        // runs in the PartyLoadAPI.Procession callback, so the loading screen and input block
        // cover it.
        generalModal.Confirm(
            TextGet.GetText(StringTableKeys.KEY.cache_clear_modal_confirm),
            e =>
            {
                if (e)
                {
                    MLLoading.Show();
                    InteractionBlocker.Start();
                    PartyLoadAPI.Procession(() =>
                    {
                        //AvatarDataUtil
                        AvatarAssemblerAPI.AvatarsDatas.DeleteAllData();
                        AvatarDataUtil.Instance.LoderInstance.Dispose();
                        AvatarDataUtil.Instance.IndexClean();
                        //TankDataUtil
                        TankAssemblerAPI.TankDatas.DeleteAllData();
                        TankDataUtil.Instance.LoderInstance.Dispose();
                        TankDataUtil.Instance.IndexClean();
                        //AssetBundleのキャッシュを削除
                        Caching.CleanCache();
                        //未使用のアセットを解放
                        Resources.UnloadUnusedAssets();
                        //使われていないメモリを解放
                        System.GC.Collect();

                        MLLoading.Hide();
                        InteractionBlocker.End();
                        AudioManager.StopMusic(string.Empty);
                        AudioManager.StopVoice();
                        MLSceneManager.ChangeScene("TitleScene");
                    });
                }
            }
        );
    }
}
