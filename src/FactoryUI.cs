using Spine.Unity;

/// <summary>
/// Frame of the factory scene: the title, the door that opens when the scene starts (then
/// OnOpenDoor runs), the touch lock during effects and the way back to the lobby.
/// </summary>
public class FactoryUI : UI_Singleton<FactoryUI>
{
    public UILabel m_titleLabel = null;
    public SkeletonAnimation m_doorSpine = null;

    public System.Action OnOpenDoor = null;

    private void Start()
    {
        if (m_doorSpine)
        {
            m_doorSpine.Initialize(true);
            m_doorSpine.state.Complete += delegate (Spine.TrackEntry trackEntry)
            {
                openedDoor();
            };
            m_doorSpine.state.SetAnimation(0, "open", false);
        }
        else
        {
            // Next frame, after every Start, so the scene's scripts have set OnOpenDoor.
            Invoke("openedDoor", 0f);
        }
    }

    private void openedDoor()
    {
        if (OnOpenDoor != null)
        {
            OnOpenDoor();
        }
    }

    public void SetTitle(string title)
    {
        if (m_titleLabel)
        {
            m_titleLabel.text = title;
        }
    }

    public void SetTouchEnabled(bool enabled)
    {
        SMUser.TouchEnabled = enabled;
    }

    public void onClickBack()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
        SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.Lobby);
    }
}
