/*
 * Shared builders for widget tests, and tests of panels, cells, layout, sprite animation, skeleton
 * sizing and typing widgets. WidgetTest makes labels, timers and a blank skeleton, and registers a
 * shop prefab that carries only toggle buttons. WidgetTests shows characters, units, weapons and
 * rewards in their panels. It then checks AlignTools positions for each alignment,
 * AutoNguiSpriteAnim frame sequences, collider sizing from render bounds, and typing that ends in
 * a callback.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Xunit;

public abstract class WidgetTest : GameTest
{
    protected static UILabel Label()
    {
        return Make<UILabel>();
    }

    // The shop prefab as far as a tab shows: its toggle buttons.
    protected static void ShopPrefab()
    {
        Host.RegisterPrefab("Popup/ShopPopup", () =>
        {
            var shop = Make<ShopPopup>();
            // The toggles sit on the shop's own object, which is where the tab tests read
            // SelectIndex.
            shop.m_toggleButtons = shop.gameObject.AddComponent<dhToggleButtonsB>();
            return shop.gameObject;
        });
    }

    // A skeleton as a prefab holds it, with its (blank) data asset.
    protected static SkeletonAnimation Skeleton()
    {
        var spine = Make<SkeletonAnimation>();
        // A blank data asset lets the aura be shown or hidden without loading a skeleton.
        spine.skeletonDataAsset = new SkeletonDataAsset();
        return spine;
    }

    protected static TimerUI Timer()
    {
        var timer = Make<TimerUI>();
        timer.m_timerLabel = Label();
        return timer;
    }
}

public class WidgetTests : WidgetTest
{
    [Fact]
    public void WidgetCharacterAndUnitPanelsShowComputedValues()
    {
        Login();
        var character = SMUser.Instance.EquipCharacter;
        var status = Make<StatusUI>();
        var labels = new[] { status.m_CriticalDamageValueLabel = Label(), status.m_selectAttackValueLabel = Label(), status.m_selectAttackSpeedValueLabel = Label(), status.m_selectCriticalValueLabel = Label() };
        // The awaken 1 preview shows 150% critical damage, attack + 20, speed 1.100 and 7%
        // critical rate.
        status.Show(character);
        status.SelectAwaken(AwakenTable.Datas[1]);
        Assert.Equal(new[] { "150%", (character.Attack + 20).ToString(), "1.100", "7%" }, System.Array.ConvertAll(labels, l => l.text));
        // With no selection, the attack preview shows "?".
        status.SelectAwaken(null);
        Assert.Equal("?", labels[1].text);
        // A character loaded with awaken 9 still previews attack + 20 for awaken 1.
        var unawakened = new Character(new Dictionary<string, object> { { "ID", 1L }, { "Awaken", 9L }, { "AttackEnchant", 0L }, { "AttackSpeedEnchant", 0L }, { "HPEnchant", 0L }, { "CriticalDamageEnchant", 0L }, { "CriticalRateEnchant", 0L } });
        status.Show(unawakened);
        status.SelectAwaken(AwakenTable.Datas[1]);
        Assert.Equal((unawakened.Attack + 20).ToString(), labels[1].text);

        var unit = Make<SimpleStatusUI>();
        unit.m_hpValueLabel = Label();
        unit.m_defenceValueLabel = Label();
        unit.m_skillValueLabel = Label();
        // Unit 2001 shows 50000 HP, 0 defence and its skill name.
        unit.Show(UnitTable.GetData(2001));
        Assert.Equal(("50000", "0", LangPack.Get("UnitSkillRage")), (unit.m_hpValueLabel.text, unit.m_defenceValueLabel.text, unit.m_skillValueLabel.text));

        var view = Make<SimpleCharacterUI>();
        view.m_spine = Make<SkeletonAnimation>();
        view.m_auraSpine = Skeleton();
        // Awaken data shows the aura and a plain character hides it.
        view.Show(AwakenTable.Datas[3]);
        Assert.True(view.m_auraSpine.gameObject.activeSelf);
        view.Show(character);
        Assert.False(view.m_auraSpine.gameObject.activeSelf);

        var doll = Make<TrainingDollInfoUI>();
        doll.m_spine = Make<SkeletonAnimation>();
        // The given order becomes the renderer's sorting order.
        doll.Show(UnitTable.GetData(1), 7);
        Assert.Equal(7, doll.m_spine.GetComponent<MeshRenderer>().sortingOrder);
    }

    [Fact]
    public void WidgetCellsShowRowsOfTheirRewards()
    {
        Login();
        var weapon = Make<SimpleWeaponCell>();
        // A null weapon hides the cell.
        weapon.Show(null);
        Assert.False(weapon.gameObject.activeSelf);

        var info = Make<ShopInfoCell>();
        info.m_iconSprite = Make<UISprite>();
        info.m_nameLabel = Label();
        // Box icons are drawn at scale 0.8 and gold at 1.8.
        info.Show(RewardType.Box, 2, 3);
        Assert.Equal(("box_rare", LangPack.Get("Box2Name"), 0.8f), (info.m_iconSprite.spriteName, info.m_nameLabel.text, info.m_iconSprite.transform.localScale.x));
        info.Show(RewardType.Gold, 0, 100);
        Assert.Equal(("icon_gold", LangPack.Get("Gold"), 1.8f), (info.m_iconSprite.spriteName, info.m_nameLabel.text, info.m_iconSprite.transform.localScale.x));

        var result = Make<PurchaseResultCell>();
        result.m_boxSpine = Skeleton();
        result.m_iconSprite = Make<UISprite>();
        result.m_valueLabel = Label();
        // A box result sets the box skin; a potion result hides the box skeleton and shows the
        // icon.
        result.Show(new PurchaseResult(RewardType.Box, 3, 2));
        Assert.Equal(("epic", "2"), (result.m_boxSpine.initialSkinName, result.m_valueLabel.text));
        result.Show(new PurchaseResult(RewardType.Potion, 2, 5));
        Assert.Equal(("potion_2", "5", false), (result.m_iconSprite.spriteName, result.m_valueLabel.text, result.m_boxSpine.gameObject.activeSelf));
    }

    [Fact]
    public void WidgetLayoutAlignsStepsFramesSizesAndTypes()
    {
        var tools = Make<AlignTools>();
        var items = new AlignItem[3];
        for (int i = 0; i < 3; i++)
        {
            items[i] = Make<AlignItem>();
            items[i].Type = AlignItem.ItemType.Fixed;
            // Widths: item 0 uses its 100-wide collider, item 1 its 60-wide sprite, and item 2 is
            // inactive and left out.
            items[i].FixedSize = new Vector2(100 - 40 * i, 0);
        }
        items[1].Type = AlignItem.ItemType.Sprite;
        items[1].gameObject.AddComponent<UISprite>().width = 60;
        items[0].Type = AlignItem.ItemType.Collider;
        items[0].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100f, 20f);
        items[2].IsActive = false;
        tools.AlignItems.AddRange(items);
        // Left: 100 / 2 = 50 and 100 + 30 + 60 / 2 = 160, so the asserts imply a gap of 30 between
        // items.
        Host.Step(0.1f);
        Assert.Equal((50f, 160f), (items[0].transform.localPosition.x, items[1].transform.localPosition.x));
        // Centre shifts both by −95 (half of 100 + 30 + 60): −45 and 65. Right shifts them by
        // −190: −140 and −30.
        tools.SetAllign(AlignTools.Align.Center);
        Host.Step(0.1f);
        Assert.Equal((-45f, 65f), (items[0].transform.localPosition.x, items[1].transform.localPosition.x));
        tools.SetAllign(AlignTools.Align.Right);
        Host.Step(0.1f);
        Assert.Equal((-140f, -30f), (items[0].transform.localPosition.x, items[1].transform.localPosition.x));

        var sprite = Make<UISprite>();
        var anim = sprite.gameObject.AddComponent<AutoNguiSpriteAnim>();
        (anim.prefix, anim.spriteList, anim.speed, anim.defaultSpriteName) = ("fx_", new[] { "1", "2" }, 100, "idle");
        (anim.m_playMode, anim.LoopCount) = (AutoNguiSpriteAnim.PlayMode.Loop, 1);
        // Before Play the default sprite shows; a loop count of 1 plays the list twice and then
        // returns to the default.
        Host.Step(0.15f);
        anim.Play();
        string frames = sprite.spriteName;
        for (int i = 0; i < 5; i++)
        {
            Host.Step(0.15f);
            frames += " " + sprite.spriteName;
        }
        Assert.Equal("idle fx_1 fx_2 fx_1 fx_2 idle", frames);
        Assert.False(anim.IsPlaying);

        var spine = Make<SkeletonAnimation>();
        // Bounds centred at x 1 with width 4 put the left edge at 1 − 4 / 2 = −1.
        spine.GetComponent<MeshRenderer>().bounds = new Bounds(new Vector3(1f, 2f, 0f), new Vector3(4f, 3f, 0f));
        var size = Make<SkeletonRenderSize>();
        size.SetInfo(spine);
        var collider = size.GetComponent<CircleCollider2D>();
        Assert.Equal((-1f, 1.6f, 1.9f), (size.leftXPos, collider.radius, collider.offset.y));
        // Scale 2 doubles the left edge and the radius.
        size.SetScale(2f);
        Assert.Equal((-2f, 3.2f), (size.leftXPos, collider.radius));
        // Two calls with the second argument true leave the offset x at −2.
        size.SetScale(1f, true);
        size.SetScale(1f, true);
        Assert.Equal(-2f, collider.offset.x);

        var guide = Make<TutorialButtonObject>();
        guide.m_typewriter = Make<Typewriter>();
        guide.m_arrowSprite = Make<UISprite>();
        // Finishing the typed text fires the callback and turns the faded arrow white.
        guide.m_arrowSprite.color = new Color(1f, 1f, 1f, 0.3f);
        bool typed = false;
        guide.Show("Tap here", () => typed = true);
        Host.Step(0.1f);
        Assert.Equal("Tap", guide.m_typewriter.GetComponent<UILabel>().text);
        Host.Run(0.3f);
        Assert.True(typed);
        Assert.Equal(Color.white, guide.m_arrowSprite.color);
    }

    [Fact]
    public void WidgetOnceAnimStopsAtFirstWrapAndHides()
    {
        var sprite = Make<UISprite>();
        var anim = sprite.gameObject.AddComponent<AutoNguiSpriteAnim>();
        (anim.spriteList, anim.speed, anim.m_playMode, anim.isHide) = (new[] { "a", "b" }, 100, AutoNguiSpriteAnim.PlayMode.Once, true);
        // Once mode shows the first frame, then stops at the first wrap and, with isHide set,
        // hides the sprite.
        Host.Step(0.15f);
        anim.Play();
        Host.Step(0.15f);
        Assert.Equal("a", sprite.spriteName);
        Host.Run(0.3f, 0.15f);
        Assert.False(anim.IsPlaying || sprite.gameObject.activeSelf);
    }

    [Fact]
    public void WidgetBubbleShownAgainRetypesAndDropsOldCallback()
    {
        var bubble = Make<SpeechBubbleUI>();
        var label = (bubble.m_typewriter = Make<Typewriter>()).GetComponent<UILabel>();
        int calls = 0;
        bubble.Show("Hello there", () => calls++);
        Host.Step(0.1f);
        // Showing again clears the label, types the new text and runs only the new callback, so
        // calls ends at 10.
        bubble.Show("Bye", () => calls += 10);
        Assert.Equal("", label.text);
        Host.Run(0.5f);
        Assert.Equal(("Bye", 10), (label.text, calls));
    }
}
