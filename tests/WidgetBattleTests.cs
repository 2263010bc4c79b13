/*
 * Tests UnitUI, the view of one battle unit, against Spine skeleton assets whose animations are
 * given durations and a hit event. UnitView wires each child view the component uses, then steps
 * once. The tests drive attack timing, hit callbacks, damage numbers, guard, death, the training
 * doll's gold, speech typing, attack speed-up and growth of the damage pool.
 */
using UnityEngine;
using Spine.Unity;
using Xunit;

public class WidgetBattleTests : WidgetTest
{
    // A unit view as the battle scene holds it, with a skeleton for each model.
    static UnitUI UnitView()
    {
        foreach (string model in new[] { "bandit", "doll" })
        {
            var asset = Resources.Load<SkeletonDataAsset>("Unit/" + model + "/skeleton_SkeletonData");
            // Each attack lasts 0.9 s, with its hit event at 0.3 s.
            asset.AddAnimation("attack", 0.9f, ("hit", 0.3f));
            asset.AddAnimation("attack_special", 0.9f, ("hit", 0.3f));
            asset.AddAnimation("guard", 0.5f);
            asset.AddAnimation("die", 1f);
        }
        var ui = Make<UnitUI>();
        ui.m_unitSpine = Make<SkeletonAnimation>();
        ui.m_auraSpine = Skeleton();
        ui.m_nameLabel = Label();
        ui.m_hpProgressBar = Make<UIProgressBar>();
        var damage = Make<DamageUI>();
        damage.m_label = damage.gameObject.AddComponent<UILabel>();
        // The inactive damage view serves as the template, and copies go under m_damageUIParent.
        damage.gameObject.SetActive(false);
        ui.m_damageUIItem = damage.gameObject;
        ui.m_damageUIParent = new GameObject().transform;
        ui.m_speechBubbleUI = Make<SpeechBubbleUI>();
        ui.m_speechBubbleUI.m_typewriter = Make<Typewriter>();
        Host.Step(0.1f);
        return ui;
    }

    [Fact]
    public void WidgetUnitAttacksByIntervalGuardsDiesAndTrainingDollPays()
    {
        Lobby();
        var ui = UnitView();
        // Unit 2001 shows its aura and unit 1001 hides it.
        ui.Show(UnitTable.GetData(2001));
        Assert.True(ui.m_auraSpine.gameObject.activeSelf);
        ui.Show(UnitTable.GetData(1001));
        Assert.Equal(LangPack.Get("Unit1001Name"), ui.m_nameLabel.text);
        Assert.False(ui.m_auraSpine.gameObject.activeSelf);
        Assert.Equal(1f, ui.m_hpProgressBar.value);

        int attacks = 0, hits = 0, done = 0, dead = 0, guards = 0;
        ui.OnHit = (unit, skill) => hits += skill ? 10 : 1;
        ui.AttackCallback = unit => { attacks++; ui.AttackAnimation(() => done++); };
        // Over 3 s in Attack mode, one attack fires, hits once and completes once; one more second
        // brings a second attack.
        ui.SetMode(UnitUI.Mode.Attack);
        Host.Run(3f, 0.25f);
        Assert.Equal((1, 1, 1), (attacks, hits, done));
        Host.Run(1f, 0.25f);
        Assert.Equal((2, 2), (attacks, hits));
        ui.SetMode(UnitUI.Mode.None);
        // A special attack counts 10 for its hit, so hits go from 2 to 12.
        ui.AttackSpecialAnimation(() => done++);
        Host.Run(1f, 0.25f);
        Assert.Equal((12, 3), (hits, done));

        ui.DefenceAnimation(() => done++);
        // A guarded 1000-damage hit removes 100 of 2000 HP, which leaves the bar at 0.95, and
        // calls the guard callback.
        ui.Hit(1000, DamageFont.Normal, 1, false, unit => dead++, () => guards++);
        Assert.Equal((1900L, 0.95f, 1), (ui.unit.CurrentHP, ui.m_hpProgressBar.value, guards));
        var shown = Assert.Single(ui.m_damageUIParent.GetComponentsInChildren<DamageUI>(), d => d.status == DamageUI.Status.Show);
        Assert.Equal("100", shown.m_label.text);
        // After 1.1 s the defence animation is done and the damage view returns to the cache.
        Host.Run(1.1f);
        Assert.Equal((4, DamageUI.Status.Cache), (done, shown.status));
        // 1900 damage empties the remaining HP and calls the death callback.
        ui.Hit(1900, DamageFont.Normal, 1, false, unit => dead++);
        Assert.Equal((1, 0f), (dead, ui.m_hpProgressBar.value));
        ui.DieAnimation(() => done++);
        Host.Run(1.1f);
        Assert.Equal(5, done);

        // The training doll keeps its 500 HP and a full bar, but each hit pays gold (2000 → 2010)
        // and still counts as a death call.
        ui.Show(UnitTable.GetData(1));
        ui.Hit(500, DamageFont.Critical, 2, true, unit => dead++);
        Assert.Equal((2, 500L, 1f, 2010L), (dead, ui.unit.CurrentHP, ui.m_hpProgressBar.value, Wealth.Instance.Gold));

        bool spoke = false;
        // After 0.1 s the bubble shows "Hel"; 0.2 s more finishes the text and runs the callback.
        ui.ShowSpeech("Hello", () => spoke = true);
        Host.Step(0.1f);
        Assert.Equal("Hel", ui.m_speechBubbleUI.m_typewriter.GetComponent<UILabel>().text);
        Host.Run(0.2f);
        Assert.True(spoke);
        Assert.Equal("Hello", ui.m_speechBubbleUI.m_typewriter.GetComponent<UILabel>().text);
    }

    [Fact]
    public void WidgetUnitSpeedsUpLongAttacksAndGrowsDamagePool()
    {
        Lobby();
        var ui = UnitView();
        // Ronin's attack lasts 1.4 s, longer than the others.
        Resources.Load<SkeletonDataAsset>("Unit/ronin/skeleton_SkeletonData").AddAnimation("attack", 1.4f);
        ui.Show(UnitTable.GetData(1007));
        ui.AttackAnimation(null);
        // Time scale 1.25 shortens it to 1.4 / 1.25 = 1.12 s.
        Assert.Equal(1.25f, ui.m_unitSpine.timeScale, 4);
        // Eleven hits leave 11 damage views under the parent.
        for (int i = 0; i < 11; i++)
            ui.Hit(1, DamageFont.Normal, 1, false, null);
        Assert.Equal(11, ui.m_damageUIParent.childCount);
    }
}
