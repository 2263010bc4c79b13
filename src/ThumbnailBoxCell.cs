/*
 * Shows how many boxes of one BoxID the user holds and opens them by tap, or repeatedly while the
 * press is held. For BoxID 4 it also shows a cooldown countdown measured from the last rewarded-ad
 * open. Refresh reads the count from SMUser, and the timer's finished callback calls Refresh again
 * when the countdown ends. onPress opens one box and schedules hold mode. Update then opens non-ad
 * boxes until a mouse-up calls onRelease. Ad-type boxes open only through onClick, after a
 * successful rewarded video.
 */
using UnityEngine;
using Spine.Unity;

public class ThumbnailBoxCell : MonoBehaviour
{
    public int BoxID;

    public SkeletonAnimation m_spine;
    public UILabel m_countLabel;
    public TimerUI m_timerUI;

    /// <summary>
    /// timer collects seconds between hold-mode opens. m_isPlay is set by playAutoOpen and cleared
    /// by onRelease.
    /// </summary>
    private float timer = 0f;
    private bool m_isPlay = false;

    private void Start()
    {
        if (m_timerUI)
        {
            m_timerUI.SetMode(TimerUI.Mode.Real);
            m_timerUI.setTextType(TimerUI.TextType.MMSS);
            // When the countdown finishes, Refresh runs again and shows the count instead of the
            // timer.
            m_timerUI.setFinishedCallback(() =>
            {
                Refresh();
            });
        }
    }

    public void Refresh()
    {
        int boxCount = SMUser.Instance.GetBoxCount(BoxID);

        if (BoxID == 4)
        {
            System.DateTime serverTime = SMWWW.instance.GetServerTime();

            // MinValue means the server time is unknown, so the cooldown is skipped and only the
            // count is shown.
            if (serverTime != System.DateTime.MinValue)
            {
                if (m_timerUI)
                    m_timerUI.stopTimer();

                System.TimeSpan ts = serverTime - AdvertisementManager.LastOpenAdBoxTime;
                // With a 300 s delay and 120 s elapsed, the timer starts at 180 s and the label is
                // left unchanged.
                if (Config.REWARD_AD_DELAY_SEC <= ts.TotalSeconds)
                {
                    if (m_countLabel)
                        m_countLabel.text = string.Format("{0}", boxCount);
                }
                else
                {
                    if (m_timerUI)
                    {
                        m_timerUI.Reset();
                        m_timerUI.startTimer((float)(Config.REWARD_AD_DELAY_SEC - ts.TotalSeconds), 1f);
                    }
                }
            }
            else
            {
                if (m_countLabel)
                    m_countLabel.text = string.Format("{0}", boxCount);
            }
        }
        else
        {
            if (m_countLabel)
                m_countLabel.text = string.Format("{0}", boxCount);
        }
    }

    private void openBox(Box box)
    {
        if (box)
        {
            SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.use_doll.ToString());
            if (m_spine)
            {
                m_spine.Initialize(true);
                // Plays use_<BoxID> once, then queues default on a loop.
                m_spine.state.SetAnimation(0, string.Format("use_{0}", BoxID), false);
                m_spine.state.AddAnimation(0, "default", true, 0f);
            }

            // The reward is granted before the box is removed and saved. Refresh then shows the
            // new count.
            box.onReward();
            SMUser.Instance.RemoveBox(box);
            SMUser.Instance.SaveBoxData();

            Refresh();
        }
        else
        {
            SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
        }
    }

    private void openNormalBox()
    {
        Box box = SMUser.Instance.GetBox(BoxID);
        // An ad box opens only through onClick, after its ad.
        if (box && box.Data.type != BoxType.Ad)
        {
            openBox(box);
        }
    }

    private void Update()
    {
        if (m_isPlay)
        {
            timer += Time.deltaTime;
            // At most one box opens per crossing of 0.15 s, so holding opens roughly six boxes a
            // second.
            if (timer > 0.15f)
            {
                timer = 0f;
                openNormalBox();
            }
        }

        // A left mouse-up anywhere on screen ends hold mode, not only a release over this cell.
        if (Input.GetMouseButtonUp(0))
        {
            onRelease();
        }
    }

    private void playAutoOpen()
    {
        if (IsInvoking("playAutoOpen"))
            CancelInvoke("playAutoOpen");

        m_isPlay = true;
        timer = 0f;
    }

    public void onClick()
    {
        Box box = SMUser.Instance.GetBox(BoxID);
        if (box)
        {
            if (box.Data.type == BoxType.Ad)
            {
                // An ad box can be opened only while its cooldown timer is idle.
                if (m_timerUI && !m_timerUI.isPlay)
                {
                    SA.Common.Pattern.Singleton<AdvertisementManager>.Instance.ShowRewardBasedVideo((success) =>
                    {
                        if (success)
                        {
                            // The open time is stored before openBox runs, so its Refresh starts
                            // the cooldown.
                            AdvertisementManager.LastOpenAdBoxTime = SMWWW.instance.GetServerTime();
                            openBox(box);
                        }
                    });
                }
            }
            else
            {
                openBox(box);
            }
        }
    }

    public void onPress()
    {
        // Releasing within 0.5 s cancels this call, so a quick tap opens only one box.
        Invoke("playAutoOpen", 0.5f);
        openNormalBox();
    }

    public void onRelease()
    {
        m_isPlay = false;

        if (IsInvoking("playAutoOpen"))
            CancelInvoke("playAutoOpen");
    }
}
