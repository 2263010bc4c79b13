// What the editor would have made: the scenes the game loads and the prefabs whose children the game
// fills, with the objects that carry the game's scripts and their fields wired.
using System;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Builds the scenes and prefabs in code for the host to construct on load, with the fields the
/// game's scripts read already wired.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Each lambda runs when the host loads that scene or needs that prefab, not at registration,
    /// so every load gets fresh objects.
    /// </summary>
    public static void Register()
    {
        // Splash is registered directly, without the UIManager root that Scene adds to the other
        // scenes.
        Host.RegisterScene("Splash", () =>
        {
            var splash = Make<SplashUI>("SplashUI");
            splash.uiRoot = splash.gameObject.AddComponent<UIRoot>();
            splash.uiCamera = Make<Camera>("Camera");
            splash.m_logo1 = Fade("Logo1", splash.transform, false);
            // m_lornerenLogoObject is not assigned here. Make has already filled it with an
            // inactive child named after the field, so the second logo and its background start
            // hidden under it.
            var second = splash.m_lornerenLogoObject.transform;
            splash.m_logo2 = Fade("Logo2", second, true);
            splash.m_logo2BG = Fade("Logo2BG", second, true);
            // Each logo prints its alpha when its fade finishes, which shows in the output whether
            // it ended shown or hidden.
            foreach (var logo in new[] { splash.m_logo1, splash.m_logo2 })
                logo.AddOnFinished(() => Console.WriteLine("[Splash] " + logo.name + " alpha " + logo.value));
        });
        Scene("Title", () =>
        {
            var title = Make<TitleUI>("TitleUI");
            var logo = Fade("Logo", title.transform, false);
            // The title's logo and background fades report back to TitleUI when they finish, which
            // is how the title learns its intro is over.
            logo.AddOnFinished(title.FinishedLogoTweenAlpha);
            title.m_logoObject = logo.gameObject;
            Fade("BG", title.transform, true).AddOnFinished(title.FinishedBGTweenAlpha);
        });
        Scene("Prologue", () =>
        {
            var prologue = Make<PrologueUI>("PrologueUI");
            // Three fading layers are indexed 1 to 3. Each prints shown or hidden by whether its
            // alpha ended above 0.5.
            prologue.m_layers = Enumerable.Range(1, 3).Select(i =>
            {
                var tween = Fade("Layer" + i, prologue.transform, false);
                var layer = tween.gameObject.AddComponent<PrologueLayer>();
                layer.Index = i;
                layer.m_tween = tween;
                tween.AddOnFinished(() => Console.WriteLine("[Prologue] " + tween.name + (tween.value > 0.5f ? " shown" : " hidden")));
                return layer;
            }).ToArray();
            // Two height tweens grow from 0 to 320 in half a second and stay disabled until the
            // prologue starts them. Only the bottom one reports FinishedTweenHeight.
            prologue.m_lastTweenHeight = new[] { "CloseTop", "CloseBottom" }.Select(n =>
            {
                var tween = Make<UIWidget>(n, prologue.transform).gameObject.AddComponent<TweenHeight>();
                tween.from = 0;
                tween.to = 320;
                tween.duration = 0.5f;
                tween.enabled = false;
                return tween;
            }).ToArray();
            prologue.m_lastTweenHeight[1].AddOnFinished(prologue.FinishedTweenHeight);
            prologue.m_fadeOutSound = prologue.gameObject.AddComponent<FadeOutSound>();
            prologue.m_logoTweenAlpha = Fade("Logo", prologue.transform, false);
            prologue.m_logoTweenAlpha.AddOnFinished(prologue.FinishedLogoTweenAlpha);
            // The logo's finish also prints whether music is still playing, which shows whether
            // the fade-out sound ran.
            prologue.m_logoTweenAlpha.AddOnFinished(() => Console.WriteLine("[Prologue] closed, logo shown, music " + (SoundManager.instance.bgmSource.isPlaying ? "playing" : "faded out")));
        });
        Scene("Lobby", () =>
        {
            Make<WealthUI>("WealthUI");
            var potions = Make<PotionsUI>("PotionsUI");
            // Three potion buttons, Potion1 to Potion3, so m_buttons[0] is the first potion.
            potions.m_buttons = Enumerable.Range(1, 3).Select(i => Make<PotionButtonUI>("Potion" + i, potions.transform)).ToArray();
            var slots = Make<QuickSlotUI>("QuickSlotUI");
            slots.type = QuickSlotUI.Type.Equip;
            // Four equip slots, indexed 0 to 3. Each keeps a link back to the bar that owns it.
            slots.m_cells = Enumerable.Range(0, 4).Select(i =>
            {
                var cell = Make<QuickSlotCell>("Slot" + i, slots.transform);
                cell.Index = i;
                cell.m_quickSlotUI = slots;
                return cell;
            }).ToArray();
            var boxes = Make<ThumbnailBoxUI>("ThumbnailBoxUI");
            // BoxID runs 1 to 4, so a cell's position is one less than its box number.
            boxes.m_cells = Enumerable.Range(1, 4).Select(i =>
            {
                var cell = Make<ThumbnailBoxCell>("Box" + i, boxes.transform);
                cell.BoxID = i;
                return cell;
            }).ToArray();
        });
        Scene("Factory", () =>
        {
            Make<FactoryUI>("FactoryUI");
            var factory = Make<WeaponFactoryUI>("WeaponFactoryUI");
            factory.m_ListView = Make<CUIListView>("ListView", factory.transform);
            // The row is left inactive as the list view's row item, holding DEFAULT_COL inventory
            // cells.
            var row = Make<InventoryRowCell>("Row", factory.transform, false);
            row.m_cells = Enumerable.Range(0, WeaponFactoryUI.DEFAULT_COL).Select(i => Make<InventoryCell>("Cell" + i, row.transform)).ToArray();
            factory.m_ListView.m_rowItem = row.gameObject;
            factory.m_weaponInfoUI = Make<WeaponInfoUI>("WeaponInfoUI", factory.transform);
            // The make effect has one one-second animation named "animation" and stays inactive
            // until used.
            factory.m_makeEffectSpine = Make<SkeletonAnimation>("MakeEffect", factory.transform, false);
            factory.m_makeEffectSpine.skeletonDataAsset = new SkeletonDataAsset();
            factory.m_makeEffectSpine.skeletonDataAsset.AddAnimation("animation", 1f);
            // The material cell is kept inactive as a template, and the recipe grid starts empty.
            factory.m_materialItemObject = Make<MaterialCell>("MaterialCell", factory.transform, false).gameObject;
            factory.m_grid = Make<UIGrid>("Materials", factory.transform);
        });

        // The transition fade starts from alpha 0 over 0.3 s and is disabled until a transition
        // enables it.
        Host.RegisterPrefab("SM/SceneTransitionManager", () =>
        {
            var manager = Make<SceneTransitionManager>("SceneTransitionManager");
            manager.m_sprite = manager.gameObject.AddComponent<SpriteRenderer>();
            manager.m_tweenAlpha = manager.gameObject.AddComponent<TweenAlpha>();
            manager.m_tweenAlpha.from = 0f;
            manager.m_tweenAlpha.duration = 0.3f;
            manager.m_tweenAlpha.enabled = false;
            return manager.gameObject;
        });
        // Every popup type except the shop gets a generic prefab. Its class is looked up by the
        // enum name in the assembly that holds PopupUI, so each name must match a class there.
        // Each pass of foreach gets its own type for the lambda.
        foreach (PopupType type in Enum.GetValues(typeof(PopupType)))
        {
            if (type != PopupType.ShopPopup)
                Host.RegisterPrefab("Popup/" + type, () => Make(typeof(PopupUI).Assembly.GetType(type.ToString()), type.ToString(), null, true).gameObject);
        }
        Host.RegisterPrefab("Popup/ShopPopup", () =>
        {
            var shop = Make<ShopPopup>("ShopPopup");
            var cellTypes = new[] { typeof(ShopItemCell), typeof(ShopGoldCell), typeof(ShopDiaCell), typeof(ShopPackageCell) };
            shop.m_layers = Enumerable.Range(0, cellTypes.Length).Select(i =>
            {
                // Layer i matches ShopTabMenu i and the ShopData.Type of the same name, parsed by
                // name. Item, Gold, Dia and Package therefore line up with cellTypes, and each
                // tab's layer starts inactive.
                var layer = Make<ShopLayerUI>("Layer" + (ShopPopup.ShopTabMenu)i, shop.transform, false);
                layer.type = (ShopData.Type)Enum.Parse(typeof(ShopData.Type), ((ShopPopup.ShopTabMenu)i).ToString());
                layer.m_scrollView = Make<UIScrollView>("ScrollView", layer.transform);
                // The layer's grid already exists through Make's field loop. It gets its own
                // template cell, built at the root, since the grid's parent is the layer rather
                // than the popup.
                layer.m_scrollViewGrid.scrollViewItem = Make(cellTypes[i], cellTypes[i].Name, null, true).gameObject;
                return layer;
            }).ToArray();
            return shop.gameObject;
        });
    }

    // A scene with its UI root (cameras, background), which popups open under.
    static void Scene(string name, Action build)
    {
        // The UI root, camera and 1136 by 640 manual size are set up before build runs, so each
        // scene's UI is made under a root that already exists.
        Host.RegisterScene(name, () =>
        {
            var ui = Make<UIManager>("UIManager");
            ui.uiRoot = ui.gameObject.AddComponent<UIRoot>();
            ui.uiCamera = Make<Camera>("UICamera");
            ui.ManualWidth = 1136;
            ui.ManualHeight = 640;
            build();
        });
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        // The cast cannot fail, since Make returns a component of the requested type.
        return (T)Make(typeof(T), name, parent, active);
    }

    // A new object holding the component, and what its fields name, as its prefab holds them: the
    // widgets (labels, sprites, buttons, timers, toggles, counters, grids, guides, info panels) and
    // an inactive child for each GameObject that the view switches on. A guide's arrow blinks; a
    // popup's grid lists reward cells, the package info's and the offline reward's info cells (the
    // shop sets its tabs').
    static Component Make(Type type, string name, Transform parent, bool active)
    {
        var go = new GameObject(name);
        // Activity is set before the component is added, so a component on an inactive object
        // waits for activation before its Awake runs.
        go.transform.parent = parent;
        go.SetActive(active);
        // Every GameObject already has a Transform, so Make<Transform>, which is used for plain
        // child objects, gets the existing one instead of adding another.
        var component = go.GetComponent(type) ?? go.AddComponent(type);
        if (component is PopupUI)
            go.AddComponent<UIPanel>();
        if (component is TutorialButtonObject guide)
        {
            guide.m_tweenAlpha = Fade("Arrow", go.transform, true);
            guide.m_arrowSprite = guide.m_tweenAlpha.GetComponent<UISprite>();
        }
        // Only a grid made directly under a popup gets a cell template here: info cells for the
        // shop info and offline reward popups, purchase result cells for the rest.
        if (component is ScrollViewGrid grid && parent.GetComponent<PopupUI>())
            grid.scrollViewItem = Make(parent.GetComponent<ShopInfoPopup>() || parent.GetComponent<OfflineRewardPopup>() ? typeof(ShopInfoCell) : typeof(PurchaseResultCell), "Cell", null, true).gameObject;
        // Only public instance fields still null are filled, so anything set by the component
        // itself or by an earlier step stays. The widgets are made through Make again, so their
        // own fields are filled in turn.
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(component) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(component, Make<Transform>(field.Name, go.transform, false).gameObject);
            else if (new[] { typeof(UILabel), typeof(UISprite), typeof(dhUIButton), typeof(TimerUI), typeof(dhToggleButtonsB), typeof(CountingButtonUI), typeof(ScrollViewGrid), typeof(TutorialButtonObject), typeof(Typewriter), typeof(WeaponInfoUI) }.Contains(field.FieldType))
                field.SetValue(component, Make(field.FieldType, field.Name, go.transform, true));
        }
        if (component is dhToggleButtonsB toggles)
        {
            // A select mark for each button: a language each, a shop tab each, else on and off.
            int marks = name == "m_langButtons" ? Enum.GetValues(typeof(LangPack.LangType)).Length : name == "m_toggleButtons" ? (int)ShopPopup.ShopTabMenu.None : 2;
            toggles.m_selectObjects = Enumerable.Range(0, marks).Select(i => Make<Transform>("Select" + i, go.transform, false).gameObject).ToArray();
        }
        return component;
    }

    // A sprite that fades in.
    static TweenAlpha Fade(string name, Transform parent, bool active)
    {
        // Only from and duration are set; the tween's end value stays at its default.
        var tween = Make<UISprite>(name, parent, active).gameObject.AddComponent<TweenAlpha>();
        tween.from = 0f;
        tween.duration = 0.5f;
        return tween;
    }
}
