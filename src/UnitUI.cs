/*
 * Drives a unit's battle view: its Spine body, hit, death, guard, aura and wind effects, HP bar,
 * floating damage numbers and speech bubble. Show builds a fresh Unit from the data and resets the
 * view. SetMode(Attack) then lets Update fire AttackCallback once per attack interval, and the
 * caller answers with the animation methods. Attack animations raise OnHit from the Spine hit
 * event, and Hit applies damage, cutting it while the unit guards and running the death path
 * through AddHP. Update also fades the red hit tint that HitAnimation starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class UnitUI : RHMonoBehaviour
{
	public enum Status
	{
		Attack,
		Skill,
		Defence,
		Idle,
		Die,
		None,
	}

	public enum Mode
	{
		Attack,
		None,
	}

	public SkeletonAnimation m_unitSpine;
	public SkeletonAnimation m_hitEffectSpine;
	public SkeletonAnimation m_dieEffectSpine;
	public SkeletonAnimation m_windBottomSpine;
	public SkeletonAnimation m_auraSpine;
	public UIPanel m_frontPanel;
	public UnitEffectManager m_effectManager;
	public GameObject m_damageUIItem;
	public Transform m_damageUIParent;
	public UIProgressBar m_hpProgressBar;
	public UILabel m_nameLabel;

	/// <summary>
	/// Fired by Update each time the attack interval elapses in Attack mode.
	/// </summary>
	[HideInInspector] public Action<Unit> AttackCallback;
	/// <summary>
	/// Raised from the hit event of an attack animation; the bool tells whether it came from the
	/// special attack.
	/// </summary>
	[HideInInspector] public Action<Unit, bool> OnHit;

	[Header("Speech")]
	public SpeechBubbleUI m_speechBubbleUI;
	public UIPanel m_speechPanel;

	private Unit m_unit;
	private MeshRenderer m_spineMeshRenderer;
	private Mode m_mode = Mode.None;
	private Status m_status = Status.None;
	/// <summary>
	/// Kept so OnHit can report whether the current attack is the special one.
	/// </summary>
	private bool isSkill;
	private float m_elapsedTime = 0f;
	private bool m_isRedColor = false;
	private float m_colorElapsedTime = 0f;
	/// <summary>
	/// Half the length of the red tint, which goes to full red over this time and back over the
	/// same again. It also pads the timing fit in the attack and guard animations.
	/// </summary>
	private const float COLOR_HALF_TIME = 0.1f;
	
	private BoxCollider2D m_boxCollider;
	private List<DamageUI> m_damageUIs = new List<DamageUI>();
	public SkeletonAnimation m_guardEffectSpine;
	
	public Unit unit { get { return m_unit; } }
	public Status status { get { return m_status; } }
	
	private void Start()
	{
		// Pre-creates ten damage labels; getCacheDamageUI adds more when all of them are busy.
		for (int i = 0; i < 10; i++)
		{
			createDamageUI();
		}
	}

	/// <summary>
	/// Keeps a fixed stacking: body at depth + 1, front panel at depth + 5 and speech panel at
	/// depth + 6, so speech draws above the front panel, which draws above the body. The mesh
	/// renderer is looked up once and then cached.
	/// </summary>
	public void SetDepth(int depth)
	{
		if (m_unitSpine && null == m_spineMeshRenderer)
		{
			m_spineMeshRenderer = m_unitSpine.GetComponent<MeshRenderer>();
		}

		if (m_spineMeshRenderer)
		{
			m_spineMeshRenderer.sortingOrder = depth + 1;
		}

		if (m_frontPanel)
		{
			m_frontPanel.depth = depth + 5;
			m_frontPanel.sortingOrder = depth + 5;
		}

		if (m_speechPanel)
		{
			m_speechPanel.depth = depth + 6;
			m_speechPanel.sortingOrder = depth + 6;
		}
	}

	private void Update()
	{
		// AttackSpeedPerSec is used as the number of seconds between attacks; zero or less
		// disables attacking.
		if (Mode.Attack == m_mode && m_unit && 0 < m_unit.UnitData.AttackSpeedPerSec)
		{
			m_elapsedTime += Time.deltaTime;
			
			if (m_elapsedTime > m_unit.UnitData.AttackSpeedPerSec)
			{
				// Subtracting instead of resetting keeps the overshoot: with interval 1.5 and
				// elapsed 1.6, the attack fires once and 0.1 carries into the next wait.
				m_elapsedTime -= m_unit.UnitData.AttackSpeedPerSec;
				if (null != AttackCallback)
				{
					AttackCallback(m_unit);
				}
			}
		}

		if (m_unitSpine && m_isRedColor)
		{
			m_colorElapsedTime += Time.deltaTime;
			// Green and blue follow value while red stays at 1. At 0 s value is 1 (white), at 0.05
			// s it is 0.5, at 0.1 s it is 0 (pure red), and at 0.15 s it is back to 0.5. Clamping
			// keeps it within 0..1 past either end.
			float value = 0f;

			if (COLOR_HALF_TIME > m_colorElapsedTime)
			{
				value = 1f - (m_colorElapsedTime / COLOR_HALF_TIME);
			}
			else
			{
				value = (m_colorElapsedTime - COLOR_HALF_TIME) / COLOR_HALF_TIME;	
			}

			m_unitSpine.skeleton.SetColor(new Color(1f, Mathf.Min(1f, Mathf.Max(0f, value)), Mathf.Min(1f, Mathf.Max(0f, value))));

			// The tint stops once it passes 0.2 s, which is two half-times.
			if (0.2f < m_colorElapsedTime)
			{
				m_isRedColor = false;
			}
		}
	}
	
	public void PlayAnimalRedColorAnimation()
	{
		// Resetting the timer while a tint is running replays the flash from white instead of
		// stacking a second one.
		m_colorElapsedTime = 0f;

		if (m_isRedColor == false)
		{
			m_isRedColor = true;
		}
	}
	
	public void Show(UnitData unitData)
	{
		// A new Unit is built on every call, so HP starts over from the data.
		m_unit = new Unit(unitData);

		if (unitData)
		{
			if (m_unitSpine)
			{
				m_unitSpine.timeScale = 1f;
				m_unitSpine.gameObject.SetActive(true);
				m_unitSpine.skeletonDataAsset = ResourcesManager.LoadAsset<SkeletonDataAsset>(AssetManager.AssetBundleType.None, string.Format("Unit/{0}/skeleton_SkeletonData", unitData.Model));
				m_unitSpine.initialSkinName = unitData.Skin;
			}

			IdleAnimation();

			if (m_nameLabel)
			{
				m_nameLabel.text = unitData.name;
			}

			updateHPProgressBar();

			if (m_auraSpine)
			{
				// An empty Aura string hides the aura; any other value becomes the aura skin.
				m_auraSpine.gameObject.SetActive(0 < unitData.Aura.Length);

				if (0 < unitData.Aura.Length)
				{
					m_auraSpine.initialSkinName = unitData.Aura;
					m_auraSpine.Initialize(true);
					m_auraSpine.state.SetAnimation(0, "animation", true);
				}
			}

			if (m_speechBubbleUI)
			{
				// Ids whose remainder by 1000 is 7, such as 7 or 1007, get the higher bubble
				// position.
				m_speechBubbleUI.cacheTransform.localPosition = (7 == unit.UnitData.id % 1000) ? new Vector3(116f, 350f) : new Vector3(125f, 262f);
			}
		}

		// Deferred through Invoke rather than called directly; resizeHp measures a collider added
		// to the spine object.
		Invoke("resizeHp", 0f);
	}

	private void resizeHp()
	{
		if (m_boxCollider)
		{
			// Removing the old collider first keeps repeated Show calls from stacking colliders.
			Destroy(m_boxCollider);
		}

		if (m_unitSpine && unit)
		{
			m_boxCollider = m_unitSpine.gameObject.AddComponent<BoxCollider2D>();

			if (m_hpProgressBar)
			{
				var pos = m_hpProgressBar.cachedTransform.localPosition;
				// The bar sits at the collider height times the body's y scale. For example,
				// size.y 200 at scale 0.5 gives 100, which becomes 120 for any unit that isn't a
				// boss.
				pos.y = m_boxCollider.size.y * m_unitSpine.transform.localScale.y;
				if (UnitData.Type.Boss != unit.UnitData.type)	pos.y += 20f;
				m_hpProgressBar.cachedTransform.localPosition = pos;
			}
		}
	}

	public void Hide()
	{
		if (m_unitSpine)
		{
			m_unitSpine.gameObject.SetActive(false);
		}
	}
	
	public void SetMode(Mode mode)
	{
		m_mode = mode;
	}
	
	public void IdleAnimation()
	{
		m_status = Status.Idle;

		if (m_unitSpine)
		{
			m_unitSpine.timeScale = 1f;
			m_unitSpine.Initialize(true);
			m_unitSpine.state.SetAnimation(0, "idle", true);
		}
	}

	public void HitAnimation(Action finishedCallback, int hitCount, bool isShowHitAnimation = true)
	{
		if (m_unitSpine && isShowHitAnimation)
		{
			m_unitSpine.timeScale = 1f;
			m_unitSpine.Initialize(true);
			m_unitSpine.state.SetAnimation(0, "hit", false);
			// finishedCallback runs when the hit track ends; it is never called when
			// isShowHitAnimation is false.
			m_unitSpine.state.End += (TrackEntry trackEntry) => {
				if (null != finishedCallback)
				{
					finishedCallback();
				}
			};
		}

		if (m_hitEffectSpine)
		{
			m_hitEffectSpine.gameObject.SetActive(true);
			m_hitEffectSpine.Initialize(true);
			// The effect clip is chosen by hit count, so a count of 2 plays attack_2.
			m_hitEffectSpine.state.SetAnimation(0, string.Format("attack_{0}", hitCount), false);
		}

		// 타격받을때는 즉시 붉은색 연출을 시작한다.
		PlayAnimalRedColorAnimation();
	}
	
	public void AttackAnimation(Action finishedCallback)
	{
		m_status = Status.Attack;
		isSkill = false;

		if (m_unitSpine)
		{
			m_unitSpine.Initialize(true);
			m_unitSpine.state.SetAnimation(0, "attack", false);
			m_unitSpine.state.Event += State_Event;
			// Status returns to None when the clip completes, before finishedCallback runs.
			m_unitSpine.state.Complete += (TrackEntry trackEntry) => {
				m_status = Status.None;

				if (null != finishedCallback)
				{
					finishedCallback();
				}
			};

			// 애니메이션 재생시간보다 데이터의 시간이 짧으면 조정해줌.
			var anim = m_unitSpine.skeleton.data.FindAnimation("attack");
			// Speeds the clip up so that it plus COLOR_HALF_TIME fits in one attack interval.
			// Duration 0.9 with interval 0.5 gives timeScale (0.9 + 0.1) / 0.5 = 2, so the clip
			// plays in 0.45 s. A clip that already fits keeps the current timeScale.
			if (null != anim && unit.UnitData.AttackSpeedPerSec < anim.duration + COLOR_HALF_TIME)
			{
				m_unitSpine.timeScale = (anim.duration + COLOR_HALF_TIME) / unit.UnitData.AttackSpeedPerSec;
			}
		}
	}

	public void AttackSpecialAnimation(Action finishedCallback)
	{
		m_status = Status.Skill;
		// Marks the attack as special, so OnHit passes true.
		isSkill = true;

		if (m_unitSpine)
		{
			m_unitSpine.Initialize(true);
			m_unitSpine.state.SetAnimation(0, "attack_special", false);
			m_unitSpine.state.Event += State_Event;
			m_unitSpine.state.Complete += (TrackEntry trackEntry) => {
				m_status = Status.None;
				
				if (null != finishedCallback)
				{
					finishedCallback();
				}
			};
			
			// 애니메이션 재생시간보다 데이터의 시간이 짧으면 조정해줌.
			var anim = m_unitSpine.skeleton.data.FindAnimation("attack_special");
			if (null != anim && unit.UnitData.AttackSpeedPerSec < anim.duration + COLOR_HALF_TIME)
			{
				m_unitSpine.timeScale = (anim.duration + COLOR_HALF_TIME) / unit.UnitData.AttackSpeedPerSec;
			}
		}
	}
	
	public void DefenceAnimation(Action finishedCallback)
	{
		m_status = Status.Defence;
		
		if (m_unitSpine)
		{
			m_unitSpine.timeScale = 1f;
			m_unitSpine.Initialize(true);
			m_unitSpine.state.SetAnimation(0, "guard", false);
			// Status leaves Defence only when the guard clip completes, so Hit cuts the damage of
			// every hit that lands until then.
			m_unitSpine.state.Complete += (TrackEntry trackEntry) => {
				m_status = Status.None;
				
				if (null != finishedCallback)
				{
					finishedCallback();
				}
			};
			
			// 애니메이션 재생시간보다 데이터의 시간이 짧으면 조정해줌.
			var anim = m_unitSpine.skeleton.data.FindAnimation("guard");
			// The guard clip is also fitted to the attack interval, which sets how long the damage
			// cut lasts.
			if (null != anim && unit.UnitData.AttackSpeedPerSec < anim.duration + COLOR_HALF_TIME)
			{
				m_unitSpine.timeScale = (anim.duration + COLOR_HALF_TIME) / unit.UnitData.AttackSpeedPerSec;
			}
		}
	}
	
	public void DieAnimation(Action finishedCallback)
	{
		// Die stays as the status after the clip ends, because unlike the attack and guard
		// handlers this one does not reset it.
		m_status = Status.Die;

		if (m_unitSpine)
		{
			m_unitSpine.timeScale = 1f;
			m_unitSpine.Initialize(true);
			m_unitSpine.state.SetAnimation(0, "die", false);
			m_unitSpine.state.Complete += (TrackEntry trackEntry) => {
				if (null != finishedCallback)
				{
					finishedCallback();
				}
			};
		}
	}
	
	public void DieEffectAnimation(Action finishedCallback)
	{
		if (m_dieEffectSpine)
		{
			m_dieEffectSpine.gameObject.SetActive(true);
			m_dieEffectSpine.Initialize(true);
			m_dieEffectSpine.state.SetAnimation(0, "animation", false);
			m_dieEffectSpine.state.Complete += (TrackEntry trackEntry) => {
				if (null != finishedCallback)
				{
					finishedCallback();
				}
			};
		}

		// The wind effect plays even when there is no die effect, while finishedCallback runs only
		// if the die effect exists.
		WindBottomEffectAnimation();
	}
	
	public void WindBottomEffectAnimation()
	{
		if (m_windBottomSpine)
		{
			m_windBottomSpine.gameObject.SetActive(true);
			m_windBottomSpine.Initialize(true);
			m_windBottomSpine.state.SetAnimation(0, "animation", false);
		}
	}
	
	void State_Event(TrackEntry trackEntry, Spine.Event e)
	{
		// Compares the event's string form with "hit" and ignores every other event.
		if (e.ToString().Equals("hit") && null != OnHit)
		{
			OnHit(m_unit, isSkill);
		}
	}
	
	private void updateHPProgressBar()
	{
		if (m_hpProgressBar && m_unit)
		{
			// Fills by HP fraction, so 300 of 1200 shows a quarter.
			m_hpProgressBar.Set((float)m_unit.CurrentHP / (float)m_unit.UnitData.HP, true);
		}
	}
	
	public void Hit(long damage, DamageFont font, int hitCount, bool isCritical, Action<Unit> deathCallback, Action guardCallback = null)
	{
		// The label is fetched first, but it shows the damage after any guard cut.
		var item = getCacheDamageUI();
		
		if (UnitUI.Status.Defence == status)
		{
			// Integer division on a long, so 255 becomes 25 while guarding.
			damage /= 10;

			if (m_guardEffectSpine)
			{
				m_guardEffectSpine.gameObject.SetActive(true);
				m_guardEffectSpine.Initialize(true);
				m_guardEffectSpine.state.SetAnimation(0, "guard", false);
			}

			SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "guard", false);

			if (null != guardCallback)
			{
				guardCallback();
			}
		}

		if (item)
		{
			item.Show(damage, font);
		}

		if(isCritical)
		{
			SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.critical.ToString(), false);
		}
		else
		{
			// Hit counts 4 and 5 reuse the sounds for 1 and 3, so only attack_01 to attack_03 are
			// played for counts 1 to 5.
			if (hitCount == 4)
			{
				hitCount = 1;
			}
			else if (hitCount == 5)
			{
				hitCount = 3;
			}

			SoundManager.instance.PlaySound(SoundManager.SoundType.effect, string.Format("attack_0{0}",hitCount), false);
		}	

		SA.Common.Animation.SA_iTween.ShakePosition(cacheGameObject, new Vector3(0.1f, 0.07f, 0f), 0.1f);

		if (m_unit)
		{
			if (0 < m_unit.UnitData.HitSound.Length)
			{
				SoundManager.instance.PlaySound(SoundManager.SoundType.effect, m_unit.UnitData.HitSound, false);
			}

			// The callback given to AddHP is treated here as the death path. It ends attack mode,
			// and for ids below 500 it refills HP, grants the reward and shows the burst, all
			// before deathCallback receives the unit.
			m_unit.AddHP(-damage, () => {

				m_mode = Mode.None;

				if (500 > m_unit.UnitData.id)
				{
					m_unit.ResetInstance();
					updateHPProgressBar();
					m_unit.UnitData.GetReward(true);
					DropEffectManager.Instance.ShowBoomParticle();
				}

				if (null != deathCallback)
				{
					deathCallback(m_unit);
				}
			});
			// Runs after AddHP returns, so the bar reflects any reset done inside the callback.
			updateHPProgressBar();
		}
	}
	
	private DamageUI createDamageUI()
	{
		var go = GameObject.Instantiate(m_damageUIItem);
		go.transform.parent = m_damageUIParent;
		go.transform.localScale = Vector3.one;
		
		var ui = go.GetComponent<DamageUI>();
		if (ui)
		{
			m_damageUIs.Add(ui);
		}
		
		return ui;
	}
	
	private DamageUI getCacheDamageUI()
	{
		// Returns the first label whose status is Cache and creates a new one when none is free.
		for (int i = 0; i < m_damageUIs.Count; i++)
		{
			if (DamageUI.Status.Cache == m_damageUIs[i].status)
			{
				return m_damageUIs[i];
			}
		}
		
		return createDamageUI();
	}

	public void ResetInstance()
	{
		if (m_unit)
		{
			m_unit.ResetInstance();
		}
		
		updateHPProgressBar();
	}
	
	public void ShowSpeech(string text, Action finishedCallback)
	{
		if (m_speechBubbleUI)
		{
			m_speechBubbleUI.Show(text, finishedCallback);
		}
	}

	public void HideSpeech()
	{
		if (m_speechBubbleUI)
		{
			m_speechBubbleUI.Hide();
		}
	}

	public void ShowHpBar()
	{
		if (m_hpProgressBar)
		{
			m_hpProgressBar.gameObject.SetActive(true);
		}
	}

	public void HideHpBar()
	{
		if (m_hpProgressBar)
		{
			m_hpProgressBar.gameObject.SetActive(false);
		}
	}

	public void ShowSkillEffect(Skill skill)
	{
		if (m_effectManager)
		{
			m_effectManager.Show(skill);
		}
	}

	public void ShowCriticalEffect()
	{
		if (m_effectManager)
		{
			m_effectManager.ShowCriticalEffect();
		}
	}
}
