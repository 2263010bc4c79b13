// The engine's part: builds the scenes and prefabs the game loads, runs the frames, taps as a
// player would (the handlers that NGUI buttons call) and prints what the game shows.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Drives one scripted play session through the lobby, settings, shop, tutorial, box, factory and
/// quick slots, then boots again to show what the saved data kept. Every printed line goes through
/// Say, so it is tagged with the scene active at that moment.
/// </summary>
static class Program
{
    /// <summary>
    /// Returns 0 whenever it finishes; a step that goes wrong shows only as an exception or in the
    /// printed lines. The second half runs on the data the first half saved under
    /// persistentDataPath.
    /// </summary>
    static int Main()
    {
        Console.WriteLine("== first run, data in " + Application.persistentDataPath);
        Boot();
        TitleToLobby();

        // The button's onClick is called directly, as a tap would call it, and two seconds of
        // frames then run so any potion timer it starts has ticked before the lobby line prints
        // it.
        var potion1 = Find<PotionsUI>().m_buttons[0];
        potion1.onClick();
        Host.Run(2f);
        Lobby("tap potion 1");

        // The lobby's settings button.
        var settings = (SettingPopup)PopupUI.ShowPopup(PopupType.SettingPopup);
        Say("opened " + Popups());
        // Index 1 of the music toggle is the choice this run treats as off; the line reads back
        // both the stored setting and whether the bgm source still plays, so the two can be
        // compared.
        settings.m_bgmButtons.onClickButton(1);
        Say("music off: setting " + (PlayerPrefsManager.IsOnMusic() ? "on" : "off") + ", music " + Music());
        settings.onClickTempAddWealth();
        settings.onClickSave();
        // Two seconds let the popups raised by the wealth and save handlers open before Popups
        // lists them.
        Host.Run(2f);
        Say("add wealth, back up: " + Popups());
        CloseAll();
        Lobby("settings closed");

        // After the gold plus tap, one short step lets the shop appear before
        // SMUser.Instance.ShopPopup is read.
        Find<WealthUI>().onClickGoldPlus();
        Host.Step(0.1f);
        var shop = SMUser.Instance.ShopPopup;
        Shop(shop);
        // The tab index is the ShopTabMenu value, so the toggle and the shop's layers share one
        // numbering.
        shop.m_toggleButtons.onClickButton((int)ShopPopup.ShopTabMenu.Item);
        Host.Step(0.1f);
        Shop(shop);
        // Picks the item row by its data id, not by position; First throws if no row has id 2.
        var cell = shop.GetComponentsInChildren<ShopItemCell>().First(c => c.Data.id == 2);
        cell.onClick();
        Say("buy " + cell.Data.name + ": " + Popups());
        // The buy tap leaves a confirm popup on top of the stack, and OK accepts it.
        PopupUI.popupStack.Last().onClickOK();
        Host.Step(0.1f);
        Say("OK: " + Popups());
        CloseAll();
        Lobby("shop closed");

        // A box: on a first run the lobby tutorial tops up box 1 at its step 6 (its touch steps
        // go on as the lobby's guided taps would).
        var tutorial = TutorialManager.Instance;
        tutorial.ShowTutorialGuidePopup();
        // Each pass either taps the guide button on the top popup or advances the tutorial by
        // hand. It then steps 0.1 s so that whatever the step opens is on the stack before the
        // next pass reads it. The loop ends once step 6, which tops up box 1 on a first run, is
        // reached.
        while (tutorial.TutorialID < 6)
        {
            if (PopupUI.popupStack.Last() is TutoriaButtonGuidePopup guide)
                guide.onClickButton();
            else
                tutorial.Next();
            Host.Step(0.1f);
        }
        Host.Run(2f);
        Lobby("tutorial step " + tutorial.TutorialID);
        // m_cells[0] is box 1, since Scenes numbers the lobby's box cells from 1.
        Find<ThumbnailBoxUI>().m_cells[0].onClick();
        Host.Run(2f);
        Lobby("open box 1, material1 x" + InventoryManager.Instance.GetMaterialCount(1));

        // The lobby's factory button.
        SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.WeaponFactory);
        // RunTo waits for both the Factory scene and SMUser.TouchEnabled, so the factory UI is
        // ready to be found on the next line.
        RunTo("Factory");
        var factory = Find<WeaponFactoryUI>();
        var cells = factory.m_ListView.GetComponentsInChildren<InventoryCell>();
        Factory(factory, "opened");
        cells[1].onClick();
        Factory(factory, "tap cell 2");
        // With cell 2 selected, the make tap opens a popup that is cancelled. After cell 1 is
        // selected, the second make runs two seconds so the make effect can finish before the
        // popups are read.
        factory.onClickMakeWeapon();
        Say("make: " + Popups());
        PopupUI.popupStack.Last().onClickCancel();
        cells[0].onClick();
        Factory(factory, "tap cell 1");
        factory.onClickMakeWeapon();
        Host.Run(2f);
        Say("make: " + Popups());
        CloseAll();
        Factory(factory, "made");
        Find<FactoryUI>().onClickBack();
        RunTo("Lobby");
        Lobby("back");

        // The inventory screen (not in the files) puts held weapons in the slots: the starting
        // weapon (key 1) or, while that one is equipped, the first made one (key 2), and the
        // equipped one. The lobby's slot bar equips the one tapped.
        var held = SMUser.Instance.EquipCharacter.equipWeapon;
        // If the equipped weapon has key 1, slot 0 gets the first made weapon (key 2); otherwise
        // it gets the starting weapon (key 1). If GetWeapon returns null, the equipped weapon is
        // used instead. Slot 2 always holds the equipped one.
        QuickSlotManager.Instance.SetSlot(0, InventoryManager.Instance.GetWeapon(held.Key == 1 ? 2 : 1) ?? held);
        QuickSlotManager.Instance.SetSlot(2, held);
        Say("slots " + Slots());
        // Tapping slot 0 equips its weapon, so the second Slots line shows where the equipped mark
        // moved.
        Find<QuickSlotUI>().m_cells[0].onClick();
        Say("tap slot 0: " + Slots());

        Console.WriteLine("== restart on the same data");
        // Host.Reset clears the running game but keeps the saved data, so the boot that follows
        // loads what the first run stored.
        Host.Reset();
        Boot();
        TitleToLobby();
        Say("kept: music " + (PlayerPrefsManager.IsOnMusic() ? "on" : "off") + ", tutorial step " + TutorialManager.Instance.TutorialID
            + ", material1 x" + InventoryManager.Instance.GetMaterialCount(1) + ", best weapon " + InventoryManager.Instance.HighWeaponID + ", slots " + Slots());
        return 0;
    }

    /// <summary>
    /// Registering again before each boot lets the host build the scenes and prefabs anew. Clearing
    /// the recorded plugin calls makes the notice-banner count cover this boot only.
    /// </summary>
    static void Boot()
    {
        Scenes.Register();
        IgaworksUnityPluginAOS.Calls.Clear();
        SceneManager.LoadScene("Splash");
        RunTo("Title");
    }

    static void TitleToLobby()
    {
        var title = Find<TitleUI>();
        Host.Step(0.1f);
        Say("music " + Music() + ", popups: " + Popups());
        // The title may raise a popup before the touch screen is offered; it is accepted with OK
        // only if one is open.
        if (PopupUI.popupStack.Count > 0)
            PopupUI.popupStack.Last().onClickOK();
        Host.Run(2f);
        Say("permission " + UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE) + ", notice banner shown " + IgaworksUnityPluginAOS.Calls.Count(c => c == "LiveOps.showPopUp noticebanner") + "x, touch screen " + title.m_touchScreen.activeSelf);
        title.onClick();
        RunTo("Lobby");
        Lobby("loaded");
    }

    // Runs frames until the scene is loaded, printing the scenes passed through.
    static void RunTo(string scene)
    {
        string last = Scene();
        // Gives up after 3000 frames of 1/30 s, which is 100 s of game time, even if the scene
        // never arrives. Otherwise it stops once the named scene is active and touch input is
        // enabled again.
        for (int i = 0; i < 3000 && !(Scene() == scene && SMUser.TouchEnabled); i++)
        {
            Host.Step(1f / 30f);
            if (Scene() != last)
            {
                last = Scene();
                Say("loaded at " + Time.time.ToString("0.0") + " s");
            }
        }
        // One extra second lets the new scene's entry fades and popups settle before anything is
        // read.
        Host.Run(1f);
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    static T Find<T>() where T : Object
    {
        // Returns the first loaded object of the type; Unity gives null if there is none, and the
        // callers then fail on member access.
        return Object.FindObjectOfType<T>();
    }

    static void Say(string text)
    {
        Console.WriteLine("[" + Scene() + "] " + text);
    }

    static string Text(UILabel label)
    {
        // Strips NGUI colour tags such as [ffcc00] and the [-] closer and turns line breaks into
        // spaces, so "[ffcc00]120[-]" prints as 120. An empty label prints as "-".
        return label.text.Length > 0 ? Regex.Replace(label.text, @"\[[0-9a-fA-F]{6}\]|\[-\]", "").Replace('\n', ' ') : "-";
    }

    static string Music()
    {
        AudioSource bgm = SoundManager.instance.bgmSource;
        return bgm.isPlaying ? "playing " + bgm.clip.name : "stopped";
    }

    static string Popups()
    {
        if (PopupUI.popupStack.Count == 0)
            return "none";
        return string.Join(", ", PopupUI.popupStack.Select(p =>
        {
            // The shop is listed by its type name only; any other popup adds its non-empty labels,
            // joined by " | ".
            var labels = p is ShopPopup ? new UILabel[0] : p.GetComponentsInChildren<UILabel>().Where(l => l.text.Length > 0).ToArray();
            return p.GetType().Name + (labels.Length > 0 ? " \"" + string.Join(" | ", labels.Select(Text)) + "\"" : "");
        }));
    }

    static void CloseAll()
    {
        // The loop ends only because each onClickOK takes its popup off the stack; two seconds
        // then let close animations and scene effects finish.
        while (PopupUI.popupStack.Count > 0)
            PopupUI.popupStack.Last().onClickOK();
        Host.Run(2f);
    }

    static void Lobby(string step)
    {
        var wealth = Find<WealthUI>();
        // Potions print their count, plus the timer text while a timer is running; boxes print
        // their count labels in box-number order.
        Say(step + ": gold " + Text(wealth.m_goldValueLabel) + "  diamonds " + Text(wealth.m_cashValueLabel) + "  tickets " + Text(wealth.m_towerTicketLabel)
            + "  potions " + string.Join("/", Find<PotionsUI>().m_buttons.Select(b => Text(b.m_valueLabel) + (b.m_timerUI.isPlay ? " (" + Text(b.m_timerUI.m_timerLabel) + ")" : "")))
            + "  boxes " + string.Join("/", Find<ThumbnailBoxUI>().m_cells.Select(c => Text(c.m_countLabel)))
            + "  popups: " + Popups());
    }

    static string Slots()
    {
        // A slot with a hidden icon prints "-"; otherwise it prints the icon's sprite name, marked
        // when its equip object is shown.
        return string.Join(" ", Find<QuickSlotUI>().m_cells.Select(c => c.m_iconSprite.gameObject.activeSelf ? c.m_iconSprite.spriteName + (c.m_equipObject.activeSelf ? " (equipped)" : "") : "-"));
    }

    static void Shop(ShopPopup shop)
    {
        // The shown tab is the one layer left active; First throws if none is.
        var layer = shop.m_layers.First(l => l.gameObject.activeSelf);
        Say("shop tab " + layer.type + ": " + string.Join(", ", layer.GetComponentsInChildren<AbstractShopCell>().Select(c => Text(c.m_nameLabel) + " " + Text(c.m_button.m_valueLabel))));
    }

    static void Factory(WeaponFactoryUI factory, string step)
    {
        var info = factory.m_weaponInfoUI;
        // A recipe cell is marked short when its value label has the cell's lack colour.
        Say(step + ": " + Text(Find<FactoryUI>().m_titleLabel) + ", selected " + Text(info.m_nameLabel) + " atk " + Text(info.m_attackValueLabel)
            + ", recipe " + string.Join(" ", factory.m_grid.GetComponentsInChildren<MaterialCell>().Select(c => Text(c.m_valueLabel) + (c.m_valueLabel.color.Equals(c.m_lackColor) ? "(short)" : "")))
            + ", material1 x" + InventoryManager.Instance.GetMaterialCount(1) + ", best weapon " + InventoryManager.Instance.HighWeaponID);
    }
}
