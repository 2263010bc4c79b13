/*
 * Drives the step-by-step tutorial: TutorialID picks the current row of the tutorial table,
 * ShowTutorialGuidePopup shows it, and Next saves progress, advances the ID and either shows the
 * following step or runs the end-of-lobby or end-of-tower actions. Button steps open a separate
 * popup whose press calls Next, while touch steps share one guide popup kept in m_guidePopup and
 * reused until HidePopup or a finish releases it. The make-weapon and tower-move side tutorials
 * borrow the same popup with their own table rows and completion flags. LoadData restores the ID
 * and both flags from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialManager : DH_Singleton<TutorialManager>
{
    const int LOBBY_TUTORIAL_FINISH_ID = 9;

    public int TutorialID = 1;
    /// <summary>
    /// True only for IDs below 9, so it turns false at ID 9, one step before Next runs the lobby
    /// finish actions on reaching 10.
    /// </summary>
    public bool isLobbyTutorial { get { return LOBBY_TUTORIAL_FINISH_ID > TutorialID; } }

    const int TOWER_TUTORIAL_FINISH_ID = 11;
    /// <summary>
    /// True for every ID below 11, so it also covers all the lobby steps.
    /// </summary>
    public bool isTowerTutorial { get { return TOWER_TUTORIAL_FINISH_ID > TutorialID; } }

    public TutorialData tutorialData { get { return TutorialTable.GetData(TutorialID); } }
    public System.Action finishedCallback;
    TutorialTouchGuidePopup m_guidePopup;

    public void ShowTutorialGuidePopup()
    {
        // Before step 3 the player gets one of potion 1 if they hold none, and before step 6 one
        // of box 1 if they hold none, so the guided step has an item to use.
        if (TutorialID == 3)
        {
            var potion = PotionManager.Instance.GetPotion(1);
            if (potion && potion.count <= 0)
            {
                PotionManager.Instance.AddPotion(1, 1);
            }
        }
        else if (TutorialID == 6)
        {
            if (SMUser.Instance.GetBoxCount(1) <= 0)
            {
                SMUser.Instance.AddBox(new Box(BoxTable.GetData(1), 1, BoxRewardType.UnitDropRandom), false);
            }
        }

        if (tutorialData.type == TutorialData.Type.ButtonTutorial)
        {
            // The touch guide is only deactivated here, not released, so a later touch step can
            // reactivate and reuse it.
            if (m_guidePopup)
            {
                m_guidePopup.gameObject.SetActive(false);
            }
            
            var tbgpData = new TutoriaButtonGuidePopupData(delegate() { Next(); });
            PopupUI.ShowPopup(PopupType.TutoriaButtonGuidePopup, tbgpData);
        }
        else
        {
            if (m_guidePopup)
            {
                m_guidePopup.gameObject.SetActive(true);
                m_guidePopup.SetTutorial(tutorialData);
            }
            else
            {
                TutorialTouchGuidePopupData tgPopupData = new TutorialTouchGuidePopupData(DH_Singleton<TutorialManager>.Instance.tutorialData);
                m_guidePopup = PopupUI.ShowPopup(PopupType.TutorialTouchGuidePopup, tgPopupData) as TutorialTouchGuidePopup;
            }
        }
    }

    public static System.Action ExtraCallback;
    public static Transform ExtraTransform = null;

    public void Next()
    {
        // Steps with a SaveID of 0 or less leave the saved progress as it was, so LoadData resumes
        // from the last positive SaveID.
        if (0 < tutorialData.SaveID)
        {
            PlayerPrefs.SetInt(Config.SAVE_TUTORIAL_KEY, tutorialData.SaveID);
        }
        
        TutorialID += 1;

        // Example: finishing step 9 makes TutorialID 10, which releases the guide, turns on auto
        // attack and shows the offline reward, then attendance. Step 10 itself is not shown here.
        if (TutorialID == LOBBY_TUTORIAL_FINISH_ID + 1)
        {
            if (m_guidePopup)
            {
                m_guidePopup.HideUI();
            }
            m_guidePopup = null;

            SMUser.AutoAttack = true;

            SMUser.Instance.ShowOfflineReward(delegate() {
                SMUser.Instance.ShowAttendancePopup();
            });

        }
        else if (TutorialID > TOWER_TUTORIAL_FINISH_ID)
        {
            // Reached once TutorialID passes 11, that is after step 11 is finished; ID 11 itself
            // is shown as a normal step.
            if (m_guidePopup)
            {
                m_guidePopup.HideUI();
            }
            m_guidePopup = null;

            if (finishedCallback != null)
            {
                finishedCallback();
            }
        }
        else
        {
            // New IDs 2 to 9 and 11 are shown at once.
            ShowTutorialGuidePopup();
        }
    }

    public void HidePopup()
    {
        if (m_guidePopup)
        {
            m_guidePopup.HideUI();
        }
        // Dropping the reference makes the next show create a fresh guide popup.
        m_guidePopup = null;
    }

    public bool isShowMakeWeaponTutorialPopup;
    public bool TutorialMakeWeaponComplete;

    const int MAKE_WEAPON_TUTORIAL_RECIPE_ID = 1;
    public void ShowMakeWeaponTutorialPopup()
    {
        isShowMakeWeaponTutorialPopup = true;

        // Table row 100 is the make-weapon guide; the factory variant below uses row 101.
        TutorialData data = TutorialTable.GetData(100);

        if (m_guidePopup)
        {
            m_guidePopup.gameObject.SetActive(true);
            m_guidePopup.SetTutorial(data);
        }
        else
        {
            TutorialTouchGuidePopupData tgPopupData = new TutorialTouchGuidePopupData(data);
            m_guidePopup = PopupUI.ShowPopup(PopupType.TutorialTouchGuidePopup, tgPopupData) as TutorialTouchGuidePopup;
        }
    }
    public void ShowMakeWeaponFactoryTutorialPopup()
    {
        isShowMakeWeaponTutorialPopup = true;

        TutorialData data = TutorialTable.GetData(101);

        if (m_guidePopup)
        {
            m_guidePopup.gameObject.SetActive(true);
            m_guidePopup.SetTutorial(data);
        }
        else
        {
            TutorialTouchGuidePopupData tgPopupData = new TutorialTouchGuidePopupData(data);
            m_guidePopup = PopupUI.ShowPopup(PopupType.TutorialTouchGuidePopup, tgPopupData) as TutorialTouchGuidePopup;
        }
    }
    public void CompleteMakeWeaponTutorial()
    {
        isShowMakeWeaponTutorialPopup = false;
        TutorialMakeWeaponComplete = true;

        // Saving 1 lets LoadData keep this guide from being offered again.
        PlayerPrefs.SetInt(Config.SAVE_TUTORIAL_MAKE_WEAPON_KEY, 1);
        HidePopup();
    }
    public void CheckMakeWeaponTutorial()
    {
        // Offers the guide only when it is neither complete nor already showing and recipe 1
        // passes the inventory's material check.
        if (!TutorialMakeWeaponComplete && !isShowMakeWeaponTutorialPopup)
        {
            RecipeData recipe = RecipeTable.GetData(MAKE_WEAPON_TUTORIAL_RECIPE_ID);
            if (recipe && DH_Singleton<InventoryManager>.Instance.CheckMaterialWithRecipe(recipe, false))
            {
                ShowMakeWeaponTutorialPopup();
            }
        }
    }

    public bool isShowTowerMoveTutorialPopup;
    public bool TutorialTowerMoveComplete;
    public void ShowTowerMoveTutorialPopup()
    {
        isShowTowerMoveTutorialPopup = true;

        TutorialData data = TutorialTable.GetData(200);

        if (m_guidePopup)
        {
            m_guidePopup.gameObject.SetActive(true);
            m_guidePopup.SetTutorial(data);
        }
        else
        {
            TutorialTouchGuidePopupData tgPopupData = new TutorialTouchGuidePopupData(data);
            m_guidePopup = PopupUI.ShowPopup(PopupType.TutorialTouchGuidePopup, tgPopupData) as TutorialTouchGuidePopup;
        }
    }
    public void ShowTowerMoveAutoTutorialPopup()
    {
        isShowTowerMoveTutorialPopup = true;

        TutorialData data = TutorialTable.GetData(201);

        if (m_guidePopup)
        {
            m_guidePopup.gameObject.SetActive(true);
            m_guidePopup.SetTutorial(data);
        }
        else
        {
            TutorialTouchGuidePopupData tgPopupData = new TutorialTouchGuidePopupData(data);
            m_guidePopup = PopupUI.ShowPopup(PopupType.TutorialTouchGuidePopup, tgPopupData) as TutorialTouchGuidePopup;
        }
    }
    public void CompleteTowerMoveTutorial()
    {
        isShowTowerMoveTutorialPopup = false;
        TutorialTowerMoveComplete = true;

        PlayerPrefs.SetInt(Config.SAVE_TUTORIAL_TOWER_MOVE_KEY, 1);
        HidePopup();
    }
    public void CheckTowerMoveTutorial()
    {
        // The tower-move guide waits until make-weapon is complete and its guide closed, no tower
        // is cleared and no popup is open.
        if (!TutorialTowerMoveComplete && TutorialMakeWeaponComplete && !isShowMakeWeaponTutorialPopup && SMUser.Instance.towerClear.Count <= 0 && PopupUI.popupStack.Count <= 0)
        {
            ShowTowerMoveTutorialPopup();
        }
    }

    public void LoadData()
    {
        // Starts a new player at step 1; each completion flag counts only when its saved value is
        // exactly 1.
        TutorialID = PlayerPrefs.GetInt(Config.SAVE_TUTORIAL_KEY, 1);
        TutorialMakeWeaponComplete = PlayerPrefs.GetInt(Config.SAVE_TUTORIAL_MAKE_WEAPON_KEY, 0) == 1;
        TutorialTowerMoveComplete = PlayerPrefs.GetInt(Config.SAVE_TUTORIAL_TOWER_MOVE_KEY, 0) == 1;
    }

    public void SaveData()
    {
        // Saves the current ID as it is, whereas Next saves the finished step's SaveID.
        PlayerPrefs.SetInt(Config.SAVE_TUTORIAL_KEY, TutorialID);
    }
}
