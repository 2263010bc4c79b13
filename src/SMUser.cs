/*
 * Holds the player's persistent state as a lazily created singleton. LoadDatas pulls each saved
 * section from PlayerPrefs into fields and into the other managers, then sets IsLogin; each
 * section is an encrypted MiniJSON string passed through Util.Decrypt and Util.Encrypt. Mutators
 * such as AddBox, ClearTower, EnterTower, ShowAdGold and the Noads and UnlimitedAttackSpeed
 * setters write their section back straight away, so PlayerPrefs follows memory. It also spends
 * currency, grants shop, pool and offline rewards through GainReward and the managers, restores
 * purchase flags from the configured store, and exports or imports every save key as one JSON
 * string. Server time from SMWWW drives the daily ad count, offline rewards and access time, with
 * DateTime.MinValue treated as "no time available". Leaderboard display and score submission use a
 * connect-then-act flow whose pending score and callback are kept in fields.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using SA.Common.Pattern;

public class SMUser : Nullable
{
	#region Main

	/// <summary>
	/// The one shared instance. Instance creates it on first read and nothing here resets it, so
	/// all the state below lives for the rest of the run once touched.
	/// </summary>
	static private SMUser _instance = null;

	static public int DEFAULT_SECOND_PER_TOUCH_MILLISECOND = 250;
	// 500 -> 환생 예약 -> 250
	static public bool TouchEnabled = true;
	// 자동 사냥
	static public bool AutoAttack = false;
	// 로그인 체크
	static public bool IsLogin = false;
	// 무제한 공격속도
	static public float UNLIMITED_ATTACK_SPEED = 0.4f;
	// 절전 모드 저장 키
	static public string SLEEP_MODE_KEY = "SleepModeKey";
	static public bool isShowAd = false;

	public SMUser()
	{

	}

	/// <summary>
	/// Every static helper and callback in this class (for example the store callback in LoadDatas
	/// and the offline reward code) goes through this accessor, so they all see the same fields.
	/// </summary>
	static public SMUser Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SMUser();
			}

			return _instance;
		}
	}

	public void SetTestText(string str)
	{
		string text = string.Empty;
		// When the status bar text is null the method starts from an empty string, so the bar then
		// shows only str.
		if (UM_ExampleStatusBar.text != null)
		{
			text = UM_ExampleStatusBar.text;
			var lines = text.Split( '\n' );
			text = string.Empty;
			if( 15 < lines.Length )
			{
				for( int i = 2 ; i < lines.Length ; i++ )
				{
					text += string.Format( "\n{0}", lines[i] );
				}
			}
			else
			{
				text = UM_ExampleStatusBar.text;
			}
		}
		
		text += str;
		UM_ExampleStatusBar.text = text;
	}

	/// <summary>
	/// Login-time load of every saved section. Wealth and the inventory are loaded before
	/// LoadCharacterData because on a first run that method adds starter gold, a weapon and
	/// material to them. IsLogin becomes true only after every step has run, including the store
	/// request being issued.
	/// </summary>
	public void LoadDatas()
	{
		Debug.Log("SmUser LoadDatas");
		Wealth.Instance.LoadLocalDatas();
		InventoryManager.Instance.LoadMaterial();
		InventoryManager.Instance.LoadWeapon();
		QuickSlotManager.Instance.LoadQuickSlot();
		loadUniqueKey();
		LoadCharacterData();
		LoadBoxData();
		LoadTowerClears();
		LoadLastConnectTime();
		LoadTowerEnters();
		LoadAccessTime();
		LoadUserInfoData();
		RecordManager.Instance.LoadTowerLevelRecord();
		ItemManager.Instance.LoadDatas();
		AchievementManager.Instance.loadAchievements();
		AchievementManager.Instance.LoadMakeWeaponRecord();
		PotionManager.Instance.Init();
		PotionManager.Instance.LoadPotion();
		RouletteManager.Instance.LoadData();
		AttendanceManager.Instance.LoadData();
		CollectManager.Instance.Init();
		TutorialManager.Instance.LoadData();

		// Boxes are in memory by this point (LoadBoxData ran above), so the thumbnail view is
		// refreshed only if that UI already exists.
		if (UI_Singleton<ThumbnailBoxUI>.Instance)
		{
			UI_Singleton<ThumbnailBoxUI>.Instance.Refresh();
		}

		// 튜토리얼 완료 후 자동 사냥
		AutoAttack = !TutorialManager.Instance.isLobbyTutorial;

		// For this store the purchase flags are rebuilt from the purchase query. CheckRestore runs
		// in the callback whatever the success value is, so it reads whatever the product list
		// holds at that moment.
		if (Config.store == Config.Store.oneStore)
		{
			OneStoreIapManger.Instance.getProductDetails();
			OneStoreIapManger.Instance.getPurchases((bool success) =>
			{
				Instance.CheckRestore();
			});
		}

		IsLogin = true;
	}
	#endregion

	#region Data
	// 유료 아이템 구매 유무
	// 광고 제거 유무
	bool m_noads = false;
	/// <summary>
	/// The setter is protected and writes through SaveUserInfoData. LoadUserInfoData and
	/// CheckRestore assign m_noads directly, so they change the flag without saving it.
	/// </summary>
	public bool Noads 
	{
		get { return m_noads; }
		protected set
		{
			m_noads = value;
			SaveUserInfoData();
		}
	}

	// 무제한 공격속도 유무
	bool m_unlimitedAttackSpeed = false;
	/// <summary>
	/// Same pattern as Noads: GainReward sets it through the saving setter, and the load and
	/// restore paths write the field directly.
	/// </summary>
	public bool UnlimitedAttackSpeed 
	{
		get { return m_unlimitedAttackSpeed; }
		protected set
		{
			m_unlimitedAttackSpeed = value;
			SaveUserInfoData();
		}
	}

	// 엔딩 플레이 했는지 유무
	public bool isEndingPlay { get; protected set; }
	/// <summary>
	/// Marks the ending as played and persists it at once together with the rest of the user info
	/// block.
	/// </summary>
	public void CompleteEnding()
	{
		isEndingPlay = true;
		SaveUserInfoData();
	}

	// 광고 보상 수령 수
	int m_adGoldCount = 0;
	/// <summary>
	/// The daily reset happens lazily on read. If the server date differs from the date of
	/// LastAdGoldTime, the count is zeroed in memory only; it is stored at the next
	/// SaveUserInfoData. Example: last ad at 23:50 on day 1, read at 00:10 on day 2, gives 0. A
	/// MinValue server time also differs in date from any real last time, so it reads 0 as well.
	/// </summary>
	public int AdGoldCount
	{
		get
		{
			var serverTime = SMWWW.instance.GetServerTime();
			if (serverTime.Date != LastAdGoldTime.Date)
			{
				m_adGoldCount = 0;
			}

			return m_adGoldCount;
		}
	}

	// 마지막 광고 수령 일시
	DateTime m_lastAdGoldTime = DateTime.MinValue;
	public DateTime LastAdGoldTime
	{
		get { return m_lastAdGoldTime; }
	}

	// 광고 보고 보상 수령
	public bool ShowAdGold()
	{
		// An ad is recorded only when server time is known. It sets the shop cooldown start and
		// the last ad time, increments the count and saves. With MinValue it changes nothing and
		// returns false.
		DateTime serverTime = SMWWW.instance.GetServerTime();
		if (DateTime.MinValue != serverTime)
		{
			// 쿨타임 시간 설정
			AdvertisementManager.LastShopGoldTime = serverTime;
			m_lastAdGoldTime = serverTime;
			m_adGoldCount++;
			SaveUserInfoData();
			return true;
		}

		return false;
	}

	/// <summary>
	/// MiniJSON returns integers as long, so each flag is unboxed as long and compared with 1.
	/// isEndingPlay, AdGoldCount and LastAdGoldTime keep their current values when their key is
	/// absent. Noads and UnlimitedAttackSpeed are read without a key check, so they must be
	/// present.
	/// </summary>
	public void LoadUserInfoData()
	{
		// 유료 아이템 구매 유무
		// 광고 제거 유무
		// 무제한 공격속도 유무
		string save_json = PlayerPrefs.GetString(Config.SAVE_USER_INFO_KEY, string.Empty);
		if (0 < save_json.Length)
		{
			save_json = Util.Decrypt(save_json);
			var saveDicts = Json.Deserialize(save_json) as Dictionary<string, object>;

			if (saveDicts.ContainsKey("isEndingPlay"))
			{
				isEndingPlay = 1 == (long)saveDicts["isEndingPlay"];
			}
			m_noads = (1 == (long)saveDicts["Noads"]);
			m_unlimitedAttackSpeed = (1 == (long)saveDicts["UnlimitedAttackSpeed"]);
			if (saveDicts.ContainsKey("AdGoldCount"))
			{
				m_adGoldCount = (int)((long)saveDicts["AdGoldCount"]);
			}
			if (saveDicts.ContainsKey("LastAdGoldTime"))
			{
				var lastAdGoldTime = DateTime.MinValue;
				// TryParse uses the current culture, matching the plain ToString used when saving.
				// On failure it sets the out value to DateTime.MinValue.
				DateTime.TryParse((string)saveDicts["LastAdGoldTime"], out lastAdGoldTime);
				m_lastAdGoldTime = lastAdGoldTime;
			}
		}
	}

	/// <summary>
	/// Booleans are stored as 1 or 0 to match the loader's comparison with 1. AdGoldCount is the
	/// raw field rather than the property, so saving does not apply the daily reset. The time is
	/// stored with the current culture's ToString.
	/// </summary>
	public void SaveUserInfoData()
	{
		// 유료 아이템 구매 유무
		// 광고 제거 유무
		// 무제한 공격속도 유무
		Dictionary<string, object> saveData = new Dictionary<string, object>();
		saveData.Add("Noads", (Noads) ? 1 : 0 );
		saveData.Add("UnlimitedAttackSpeed", (UnlimitedAttackSpeed) ? 1 : 0);
		saveData.Add("isEndingPlay", (isEndingPlay) ? 1 : 0);
		saveData.Add("AdGoldCount", m_adGoldCount);
		saveData.Add("LastAdGoldTime", LastAdGoldTime.ToString());

		string save_json = Json.Serialize(saveData);
		PlayerPrefs.SetString(Config.SAVE_USER_INFO_KEY, Util.Encrypt(save_json));
	}

	/// <summary>
	/// With a save present, the character is rebuilt from its dictionary; a non-dictionary result
	/// leaves EquipCharacter as it was. With no save (a first run) it creates character 1, adds
	/// weapon 1 to the inventory, equips it and saves. It then grants material 1 ×3, 10 each of
	/// potions 1 to 3, and 2000 gold.
	/// </summary>
	public void LoadCharacterData()
	{
		string save_json = PlayerPrefs.GetString(Config.SAVE_CHARACTER_KEY, string.Empty);
		if (0 < save_json.Length)
		{
			save_json = Util.Decrypt(save_json);
			Dictionary<string, object> saveDicts = Json.Deserialize(save_json) as Dictionary<string, object>;
			if (saveDicts != null)
			{
				EquipCharacter = new Character(saveDicts);
			}
		}
		else
		{
			EquipCharacter = new Character(CharacterTable.GetData(1), null);
			EquipCharacter.EquipWeapon(InventoryManager.Instance.AddWeapon(WeaponTable.GetData(1)), false);
			SaveCharacterData();

			InventoryManager.Instance.AddMaterial(1, 3);
			// i runs over 1, 2 and 3, so exactly three potion ids receive 10 each.
			for (int i = 1; i < 4; i++)
			{
				PotionManager.Instance.AddPotion(i, 10);
			}

			Wealth.Instance.AddGold(2000);
		}
	}
	/// <summary>
	/// Stays null until LoadCharacterData assigns it. SaveCharacterData and ShowOfflineReward read
	/// it.
	/// </summary>
	public Character EquipCharacter = null;

	public void SaveCharacterData()
	{
		// Only writes when EquipCharacter tests true, so calling this before the character exists
		// leaves the stored character untouched.
		if (EquipCharacter)
		{
			string save_json = Json.Serialize(EquipCharacter.getSaveData());
			PlayerPrefs.SetString(Config.SAVE_CHARACTER_KEY, Util.Encrypt(save_json));
		}
	}

	/// <summary>
	/// Receives the box id after every AddBox or RemoveBox, including each box added while
	/// LoadBoxData reads the save.
	/// </summary>
	public System.Action<int> OnChangeBox;
	// key : boxID, value : box list
	private Dictionary<int, List<Box>> m_boxs = new Dictionary<int, List<Box>>();

	/// <summary>
	/// box.Data is read before the null test further down, so box must not be null. LoadBoxData
	/// passes isSave false so that reading the save does not rewrite it once per box.
	/// </summary>
	public void AddBox(Box box, bool isSave)
	{
		if (m_boxs.ContainsKey(box.Data.id))
		{
			m_boxs[box.Data.id].Add(box);
		}
		else
		{
			List<Box> boxs = new List<Box>();
			boxs.Add(box);
			m_boxs.Add(box.Data.id, boxs);
		}
		
		if (OnChangeBox != null && box)
		{
			OnChangeBox(box.Data.id);
		}
		
		if (isSave)
		{
			SaveBoxData();
		}
	}
	
	/// <summary>
	/// Does not save; callers must call SaveBoxData to persist the removal. An emptied group stays
	/// in the dictionary, and GetBoxCount then returns 0 for it.
	/// </summary>
	public void RemoveBox(Box box)
	{
		if (m_boxs.ContainsKey(box.Data.id))
		{
			m_boxs[box.Data.id].Remove(box);
		}

		if (OnChangeBox != null && box)
		{
			OnChangeBox(box.Data.id);
		}
	}

	/// <summary>
	/// Returns the oldest box of that id still held, or null when the id is unknown or its list is
	/// empty.
	/// </summary>
	public Box GetBox(int id)
	{
		if (m_boxs.ContainsKey(id))

		{
			if (m_boxs[id].Count > 0)
			{
				return m_boxs[id][0];
			}
		}
		return null;
	}

	public int GetBoxCount(int id)
	{
		if (m_boxs.ContainsKey(id))
		{
			return m_boxs[id].Count;
		}

		return 0;
	}

	/// <summary>
	/// Clears first so a reload does not duplicate boxes. The stored list is a flat array of box
	/// dictionaries, and AddBox regroups them by each box's data id.
	/// </summary>
	public void LoadBoxData()
	{
		m_boxs.Clear();

		string save_json = PlayerPrefs.GetString(Config.SAVE_BOX_KEY, string.Empty);
		if (0 < save_json.Length)
		{
			save_json = Util.Decrypt(save_json);
			List<object> saveDicts = Json.Deserialize(save_json) as List<object>;
			foreach (Dictionary<string, object> elem in saveDicts)
			{
				Box box = new Box(elem);
				AddBox(box, false);
			}
		}
	}

	/// <summary>
	/// Flattens every group into one list. Group keys are not stored, because they are rebuilt from
	/// each box's data on load.
	/// </summary>
	public void SaveBoxData()
	{
		List<Dictionary<string, object>> saveData = new List<Dictionary<string, object>>();

		foreach (var pair in m_boxs)
		{
			foreach (Box item in pair.Value)
			{
				saveData.Add(item.GetSaveData());
			}
		}

		string save_json = Json.Serialize(saveData);
		PlayerPrefs.SetString(Config.SAVE_BOX_KEY, Util.Encrypt(save_json));
	}

	/// <summary>
	/// Each read increments the counter and persists it, so returned keys start at 1 on a fresh
	/// save and do not repeat unless the stored value is reset or replaced by loadAllDatas.
	/// Example: stored 5, this read returns 6 and saves 6. Any read, even a debug one, uses up a
	/// key.
	/// </summary>
	public int UseUniqueKey
	{
		get
		{
			m_uniqueKey++;
			saveUniqueKey();
			return m_uniqueKey;
		}
	}

	int m_uniqueKey = 0;
	private void loadUniqueKey()
	{
		m_uniqueKey = PlayerPrefs.GetInt(Config.SAVE_UNIQUE_KEY, 0);
	}

	private void saveUniqueKey()
	{
		PlayerPrefs.SetInt(Config.SAVE_UNIQUE_KEY, m_uniqueKey);
	}

	/// <summary>
	/// Charges count times Price in gold or diamonds. Any other price type leaves success false,
	/// and then nothing is granted and false is returned. In the Normal mode every listed reward is
	/// granted count times. A TowerTicket entry adds count tickets whatever its id, and reward
	/// types other than Item, Potion and TowerTicket are skipped.
	/// </summary>
	public bool PurchaseShop(ShopData data, int count)
	{
		bool success = false;
		if (data.priceType == PriceType.Gold)
		{
			success = Wealth.Instance.UseGold(count * data.Price);
		}
		else if (data.priceType == PriceType.Diamond)
		{
			success = Wealth.Instance.UseCash(count * data.Price);
		}

		if (success)
		{
			if (data.rewardProvideType == ShopData.RewardProvideType.Normal)
			{
				for (int i = 0; i < data.RewardIds.Length; i++)
				{
					if (data.rewardTypes[i] == RewardType.Item)
					{
						ItemManager.Instance.AddItem(data.RewardIds[i], count);
					}
					else if (data.rewardTypes[i] == RewardType.Potion)
					{
						PotionManager.Instance.AddPotion(data.RewardIds[i], count);
					}
					else if (data.rewardTypes[i] == RewardType.TowerTicket)
					{
						Wealth.Instance.AddTowerTicket(count);
					}
				}

				// 구매결과 알림 팝업
				CommonMessagePopupData popupData = new CommonMessagePopupData
				(
					"Notice",
					LangPack.Get("PurchaseCompleteDesc"),
					UIWidget.Pivot.Center
				);
				PopupUI.ShowPopup(PopupType.CommonMessagePopup, popupData);
			}
			else if (data.rewardProvideType == ShopData.RewardProvideType.Random)
			{
				// key : 보상 룰렛 index, value : count
				Dictionary<int, int> results = new Dictionary<int, int>();
				// Number of random draws. Example: count 2 and RewardValues[0] 5 give 10 draws;
				// without RewardValues it is just 2.
				int provideCount = count;
				if (data.RewardValues != null)
				{
					provideCount = count * data.RewardValues[0];
				}
				for (int i = 0; i < provideCount; i++)
				{
					// The returned value is used as an index into RewardIds and rewardTypes, so it
					// must be within both arrays. Repeated draws of the same index are tallied.
					int index = Util.Random(data.RewardRates);
					if (results.ContainsKey(index))
					{
						results[index]++;
					}
					else
					{
						results.Add(index, 1);
					}
				}

				List<PurchaseResult> rewards = new List<PurchaseResult>();
				// Each distinct drawn index becomes one PurchaseResult shown in the popup. Only
				// Potion and Item results are granted in this loop.
				foreach (KeyValuePair<int, int> pair in results)
				{
					int rewardIndex = data.RewardIds[pair.Key];
					rewards.Add(new PurchaseResult(data.rewardTypes[pair.Key], rewardIndex, pair.Value));

					if (data.rewardTypes[pair.Key] == RewardType.Potion)
					{
						PotionManager.Instance.AddPotion(rewardIndex, pair.Value);

					}
					else if (data.rewardTypes[pair.Key] == RewardType.Item)
					{
						ItemManager.Instance.AddItem(rewardIndex, pair.Value);
					}
				}
				

				// 구매결과 알림 팝업
				PurchaseResultPopupData popupData = new PurchaseResultPopupData(rewards);
				PopupUI.ShowPopup(PopupType.PurchaseResultPopup, popupData);
			}

			// ADBrix 테입로그 남김
			if( data.id == 1 )
			{
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("purchase_rarestone_1");
			}
			else if( data.id == 2 )
			{
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("purchase_potion");
			}
			else if( data.id == 3 )
			{
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("purchase_towerticket");
			}
			else if( data.id == 20 )
			{
				IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("purchase_rarestone");
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// For a Diamond price it deducts by adding the negative price, then always returns true.
	/// Normal rewards go through GainReward with RewardValues[i] as the amount, so RewardValues
	/// needs an entry for each reward id. Random shop entries grant nothing on this path.
	/// </summary>
	public bool PurchaseShopCash(ShopData data)
	{
		if (data.priceType == PriceType.Diamond)
		{
			Wealth.Instance.AddCash(-data.Price);
		}

		if (data.rewardProvideType == ShopData.RewardProvideType.Normal)
		{
			for (int i = 0; i < data.RewardIds.Length; i++)
			{
				GainReward(data.rewardTypes[i], data.RewardIds[i], 0, data.RewardValues[i]);
			}
		}

		return true;
	}

	/// <summary>
	/// Routes a reward to its owner. Noads and UnlimitedAttackSpeed go through their setters, so
	/// they are saved at once. Reward types not listed here, for example Box, are ignored.
	/// </summary>
	public void GainReward(RewardType type, int id, int subId, int value)
	{
		switch (type)
		{
			case RewardType.Gold:
				Wealth.Instance.AddGold(value);
				break;
			case RewardType.Diamond:
				Wealth.Instance.AddCash(value);
				break;
			case RewardType.Material:
				InventoryManager.Instance.AddMaterial(id, value);
				break;
			case RewardType.Item:
				ItemManager.Instance.AddItem(id, value);
				break;
			case RewardType.TowerTicket:
				Wealth.Instance.AddTowerTicket(value);
				break;
			case RewardType.Potion:
				PotionManager.Instance.AddPotion(id, value);
				break;
			case RewardType.Noads:
				Noads = true;
				break;
			case RewardType.UnlimitedAttackSpeed:
				UnlimitedAttackSpeed = true;
				break;
		}
	}

	/// <summary>
	/// Value is cast to int, so any fractional part is dropped before the grant.
	/// </summary>
	public void GainReward(RewardResult result)
	{
		GainReward(result.rewardType, result.ID, result.SubID, (int)result.Value);
	}

	/// <summary>
	/// Select makes one weighted pick from a single random value in [0,1]. Example: rates 0.2, 0.5,
	/// 0.3 and roll 0.6: 0.2 is not above 0.6, so 0.4 remains; 0.5 is above 0.4, so index 1 is
	/// granted. If the rates sum to less than the roll, nothing is granted. All grants every entry.
	/// </summary>
	public void GainReward(RewardPoolData data)
	{
		if (data.RewardOperationType == RewardOperationType.Select)
		{
			float rate = UnityEngine.Random.value;
			for (int i = 0; i < data.RewardTypes.Length; i++)
			{
				if (data.RewardRates[i] > rate)
				{
					GainReward(data.RewardTypes[i], data.RewardIds[i], 0, data.RewardValues[i]);
					break;
				}

				rate -= data.RewardRates[i];
			}
		}
		else if (data.RewardOperationType == RewardOperationType.All)
		{
			for (int i = 0; i < data.RewardTypes.Length; i++)
			{
				GainReward(data.RewardTypes[i], data.RewardIds[i], 0, data.RewardValues[i]);
			}
		}
	}

	// key : 탑레벨 / value : 횟수
	public Dictionary<int, int> towerClear = new Dictionary<int, int>();
	/// <summary>
	/// Adds one clear for that level, saves the whole map, and adds 1 to the tower clear
	/// achievement.
	/// </summary>
	public void ClearTower(int towerLevel)
	{
		if (towerClear.ContainsKey(towerLevel))
		{
			towerClear[towerLevel]++;
		}
		else
		{
			towerClear.Add(towerLevel, 1);
		}

		SaveTowerClears();
		AchievementManager.Instance.AddAchievementValue(AchievementType.TowerClear, 1);
	}

	/// <summary>
	/// JSON object keys come back as strings and numbers as long, hence int.Parse on the key and
	/// the long-to-int cast. An empty save leaves the map empty.
	/// </summary>
	public void LoadTowerClears()
	{
		towerClear.Clear();
		
		string save_json = PlayerPrefs.GetString(Config.SAVE_TOWER_CLEAR_KEY, string.Empty);
		if (0 < save_json.Length)
		{
			save_json = Util.Decrypt(save_json);
			var saveDicts = Json.Deserialize(save_json) as Dictionary<string, object>;
			foreach (KeyValuePair<string, object> pair in saveDicts)
			{
				towerClear.Add(int.Parse(pair.Key), (int)((long)pair.Value));
			}
		}
	}

	public void SaveTowerClears()
	{
		// The int keys become JSON property names, which is why the loader parses them back with
		// int.Parse.
		string save_json = Json.Serialize(towerClear);
		PlayerPrefs.SetString(Config.SAVE_TOWER_CLEAR_KEY, Util.Encrypt(save_json));
	}

	public int GetTowerClear(int towerLevel)
	{
		if (towerClear.ContainsKey(towerLevel))
		{
			return towerClear[towerLevel];
		}
		
		return 0;
	}

	/// <summary>
	/// Returns the highest level present in the map, or 0 when nothing is cleared. Example: keys 1,
	/// 3, 2 give 3.
	/// </summary>
	public int GetHighTowerClear()
	{
		int towerLevel = 0;
		foreach (var pair in towerClear)
		{
			if (towerLevel < pair.Key)
			{
				towerLevel = pair.Key;
			}
		}

		return towerLevel;
		
	}

	/// <summary>
	/// Last step entered for each tower level. EnterTower overwrites the value rather than adding
	/// to it.
	/// </summary>
	public Dictionary<int, int> towerEnter = new Dictionary<int, int>();
	public void EnterTower(int towerLevel, int step)
	{
		if (towerEnter.ContainsKey(towerLevel))
		{
			towerEnter[towerLevel] = step;
		}
		else
		{
			towerEnter.Add(towerLevel, step);
		}
		
		SaveTowerEnters();
	}

	public void LoadTowerEnters()
	{
		towerEnter.Clear();
		
		string save_json = PlayerPrefs.GetString(Config.SAVE_TOWER_ENTER_KEY, string.Empty);
		if (0 < save_json.Length)
		{
			save_json = Util.Decrypt(save_json);
			var saveDicts = Json.Deserialize(save_json) as Dictionary<string, object>;
			foreach (KeyValuePair<string, object> pair in saveDicts)
			{
				towerEnter.Add(int.Parse(pair.Key), (int)((long)pair.Value));
			}
		}
	}

	public void SaveTowerEnters()
	{
		string save_json = Json.Serialize(towerEnter);
		PlayerPrefs.SetString(Config.SAVE_TOWER_ENTER_KEY, Util.Encrypt(save_json));
	}

	public int GetTowerEnter(int towerLevel)
	{
		if (towerEnter.ContainsKey(towerLevel))
		{
			return towerEnter[towerLevel];
		}

		return 0;
	}



	/// <summary>
	/// MinValue means no connect time has been loaded or saved, and ShowOfflineReward then grants
	/// nothing.
	/// </summary>
	public DateTime LastConnectTime = DateTime.MinValue;
	// 오프라인 보상을 위한 접속 시간 로드
	public void LoadLastConnectTime()
	{
		// A missing or unparsable value keeps or yields MinValue. After the load, every scheduled
		// local notification is cancelled, whether or not the key existed.
		if (PlayerPrefs.HasKey(Config.SAVE_LAST_CONNECT_TIME_KEY))
		{
			DateTime connectTime = DateTime.MinValue;
			DateTime.TryParse(PlayerPrefs.GetString(Config.SAVE_LAST_CONNECT_TIME_KEY), out connectTime);
			LastConnectTime = connectTime;
		}

		// 실시간 푸쉬 - 내부 저장된 푸쉬 예약 모두 제거
		UM_NotificationController.Instance.CancelAllLocalNotifications();
	}

	// 오프라인 보상을 위한 접속 시간 저장
	public void SaveLastConnectTime()
	{
		// Stores whatever GetServerTime returns, MinValue included. Unlike SaveAccessTime, there
		// is no check here.
		LastConnectTime = SMWWW.instance.GetServerTime();
		Debug.Log(string.Format("SaveLastConnectTime {0}", LastConnectTime));
		PlayerPrefs.SetString(Config.SAVE_LAST_CONNECT_TIME_KEY, LastConnectTime.ToString());
	}

	// 실시간 푸쉬 - 오프라인 보상 만료 알림 예약
	public void OfflineRewardPush()
	{
		// 내부 저장된 모든 푸쉬 예약 제거
		UM_NotificationController.Instance.CancelAllLocalNotifications();

		// All pending notifications were cancelled just above, so at most one notification is
		// scheduled here, 86400 seconds (24 hours) ahead, and only when server push is enabled.
		if (PlayerPrefsManager.IsOnServerPush())
		{
			// 오프라인 보상 만료 알림
			UM_NotificationController.Instance.ScheduleLocalNotification(LangPack.Get("SamuraiKazuya"), LangPack.Get("OfflineRewardFullPushDesc"), 86400);
		}
	}

	/// <summary>
	/// DPS thresholds used to choose the offline reward row: the chosen index is the highest i
	/// whose threshold is below the character's DPS. Example: DPS 2500 fails 10000 and 3000 and
	/// passes 1200, giving index 2. DPS 50 gives index 0, and DPS 0 passes nothing and keeps the
	/// default 0.
	/// </summary>
	static private int[] m_offlineDps = { 0, 70, 1200, 3000, 10000 };
	// 오프라인 보상 받기
	public void ShowOfflineReward(Action finishedCallback)
	{
		// Rewards only when server time is known, a connect time exists and at least one hour has
		// passed; otherwise finishedCallback runs at once. Hours are truncated and then capped:
		// 5.9 hours counts as 5.
		DateTime currentTime = SMWWW.instance.GetServerTime();
		TimeSpan passedTime = currentTime - LastConnectTime;

		if (DateTime.MinValue < currentTime && LastConnectTime != DateTime.MinValue && 1.0 <= passedTime.TotalHours)
		{
			// 최대 오프라인 보상 시간 계산
			int passedHour = Mathf.Min((int)passedTime.TotalHours, OfflineRewardInfoTable.MaxHour);

			int dpsIndex = 0;
			for (int i = m_offlineDps.Length - 1; 0 <= i; i--)
			{
				if (m_offlineDps[i] < SMUser.Instance.EquipCharacter.DPS)
				{
					dpsIndex = i;
					break;
				}
			}

			// 다음 보상 시간 계산을 위해 마지막 접속 시간 갱신
			SaveLastConnectTime();
			
			// LastConnectTime has just been moved to now by SaveLastConnectTime. A repeat call
			// within the hour therefore finds less than one hour passed and grants nothing. The
			// reward row is looked up by the DPS index chosen above.
			OfflineRewardData offlineData = OfflineRewardTable.GetData(dpsIndex);
			if (offlineData)
			{
				// 오프라인 시간당 골드 보상
				int goldReward = offlineData.GetGold(passedHour);
				Wealth.Instance.AddGold(goldReward);

				// Maps each offline reward index to an amount. Reward types and ids come from
				// OfflineRewardInfoTable, and types other than the four below are skipped.
				Dictionary<int, int> results = offlineData.GetReward();
				foreach (KeyValuePair<int, int> pair in results)
				{
					Debug.Log(string.Format("Reward Index: {0} / Value: {1}", pair.Key, pair.Value));
					Debug.Log(string.Format("RewardType: {0} / RewardID: {1}", OfflineRewardInfoTable.GetRewardType(pair.Key), OfflineRewardInfoTable.GetRewardId(pair.Key)));

					int rewardID = OfflineRewardInfoTable.GetRewardId(pair.Key);
					switch (OfflineRewardInfoTable.GetRewardType(pair.Key))
					{
						case RewardType.Diamond:
							Wealth.Instance.AddCash(pair.Value);
							break;

						case RewardType.Box:
							// Adds one box per result entry, whatever pair.Value is, and saves the
							// boxes at once.
							SMUser.Instance.AddBox(new Box(BoxTable.GetData(rewardID), rewardID, BoxRewardType.Fixed), true);
							break;

						case RewardType.Item:
							ItemManager.Instance.AddItem(rewardID, pair.Value);
							break;

						case RewardType.Potion:
							PotionManager.Instance.AddPotion(rewardID, pair.Value);
							break;
					}
				}

				// 오프라인 보상 시간
				OfflineRewardPopupData popupData = new OfflineRewardPopupData(passedHour, goldReward, results);
				PopupUI popup = PopupUI.ShowPopup(PopupType.OfflineRewardPopup, popupData);
				// The callback is deferred until the popup is destroyed, so the caller resumes
				// only after the player closes it.
				popup.onDestoryCallback = finishedCallback;
			}
			else
			{
				if (finishedCallback != null)
				{
					finishedCallback();
				}
			}
		}
		else
		{
			if(finishedCallback != null)
            {
				finishedCallback();
            }
		}
	}

	/// <summary>
	/// Last stored access time; MinValue until LoadAccessTime finds a parsable value or
	/// SaveAccessTime runs.
	/// </summary>
	DateTime m_accessTime = DateTime.MinValue;
	public DateTime AccessDateTime
	{
		get { return m_accessTime; }
	}

	public void LoadAccessTime()
	{
		if (PlayerPrefs.HasKey(Config.SAVE_ACCESS_TIME_KEY))
		{
			DateTime accessTime = DateTime.MinValue;
			DateTime.TryParse(PlayerPrefs.GetString(Config.SAVE_ACCESS_TIME_KEY), out accessTime);
			m_accessTime = accessTime;
		}
	}

	/// <summary>
	/// Saves only when server time is known, so a MinValue time never replaces a stored one.
	/// </summary>
	public void SaveAccessTime()
	{
		DateTime currentTime = SMWWW.instance.GetServerTime();
		if (DateTime.MinValue < currentTime)
		{
			m_accessTime = currentTime;
			PlayerPrefs.SetString(Config.SAVE_ACCESS_TIME_KEY, currentTime.ToString());
		}
	}

	/// <summary>
	/// The shop popup last opened through ShowShopPopup. The `as` cast gives null if the shown
	/// popup is not a ShopPopup. DestoryShopPopup must be called to drop the reference.
	/// </summary>
	public ShopPopup ShopPopup
	{
		get { return (m_shopPopup); }
	}
	private ShopPopup m_shopPopup = null;

	public PopupUI ShowShopPopup(ShopPopupData popupData)
	{
		PopupUI popup = PopupUI.ShowPopup(PopupType.ShopPopup, popupData);
		m_shopPopup = popup as ShopPopup;
		return popup;
	}

	public void DestoryShopPopup()
	{
		m_shopPopup = null;
	}

	/// <summary>
	/// Opens the attendance popup only when the attendance manager reports a reward is available.
	/// </summary>
	public void ShowAttendancePopup()
	{
		if(AttendanceManager.Instance.ValidReward)
		{
			PopupUI.ShowPopup(PopupType.AttendancePopup);
		}
	}

	/// <summary>
	/// For the configured store, each extra type from Noads up to Max is true if any of its shop
	/// entries has a non-null entry in the product list. Only Noads and AttackSpeed are stored;
	/// other types are computed and then dropped. Otherwise each flag is true if either of its two
	/// product ids is purchased. Both branches assign fields without saving.
	/// </summary>
	public void CheckRestore()
	{
		if( Config.store == Config.Store.oneStore )
		{
			// 구매 완료 후 이벤트
			for( ShopData.ExtraType extra = ShopData.ExtraType.Noads ; extra < ShopData.ExtraType.Max ; extra++ )
			{
				bool bCompleteState = false;
				List<ShopData> list = ShopTable.GetData( extra );
				for( int i = 0 ; i < list.Count ; i++ )
				{
					if( OneStoreIapManger.Instance.Products.ContainsKey( list[i].oneInappID ) && ( OneStoreIapManger.Instance.Products[ list[i].oneInappID ] != null ) )
					{
						bCompleteState = true;
						break;
					}
				}

				if( extra == ShopData.ExtraType.Noads )
				{
					m_noads = bCompleteState;
				}
				else if( extra == ShopData.ExtraType.AttackSpeed )
				{
					m_unlimitedAttackSpeed = bCompleteState;
				}
			}
		}
		else
 		{
			m_noads = (UM_InAppPurchaseManager.Client.IsProductPurchased("samurai_noads") ||
                       UM_InAppPurchaseManager.Client.IsProductPurchased("samurai_noads_package"));

			m_unlimitedAttackSpeed = (UM_InAppPurchaseManager.Client.IsProductPurchased("samurai_speedup") ||
                                      UM_InAppPurchaseManager.Client.IsProductPurchased("samurai_speedup_package"));
		}
	}

	/// <summary>
	/// Snapshot of the raw stored values keyed by the constant names, still encrypted where they
	/// were saved encrypted. Missing keys give PlayerPrefs defaults: "" for strings and 0 for ints.
	/// </summary>
	public string getAllSaveDatas()
	{
		Dictionary<string, object> saveData = new Dictionary<string, object>();
		
		saveData.Add("SAVE_LAST_CONNECT_TIME_KEY", PlayerPrefs.GetString(Config.SAVE_LAST_CONNECT_TIME_KEY));
		saveData.Add("SAVE_ACCESS_TIME_KEY", PlayerPrefs.GetString(Config.SAVE_ACCESS_TIME_KEY));
		saveData.Add("SAVE_GOLD_KEY", PlayerPrefs.GetString(Config.SAVE_GOLD_KEY));
		saveData.Add("SAVE_CASH_KEY", PlayerPrefs.GetString(Config.SAVE_CASH_KEY));
		saveData.Add("SAVE_TOWER_TICKET_KEY", PlayerPrefs.GetString(Config.SAVE_TOWER_TICKET_KEY));
		saveData.Add("SAVE_ACHIEVEMENTS_KEY", PlayerPrefs.GetString(Config.SAVE_ACHIEVEMENTS_KEY));
		saveData.Add("SAVE_MAKE_WEAPON_RECORD", PlayerPrefs.GetString(Config.SAVE_MAKE_WEAPON_RECORD));
		saveData.Add("SAVE_ATTENDANCE_KEY", PlayerPrefs.GetString(Config.SAVE_ATTENDANCE_KEY));
		saveData.Add("SAVE_COLLECT_KEY", PlayerPrefs.GetString(Config.SAVE_COLLECT_KEY));
		saveData.Add("SAVE_WEAPON_KEY", PlayerPrefs.GetString(Config.SAVE_WEAPON_KEY));

		saveData.Add("SAVE_HIGH_WEAPON_ID_KEY", PlayerPrefs.GetInt(Config.SAVE_HIGH_WEAPON_ID_KEY));

		saveData.Add("SAVE_ITEM_KEY", PlayerPrefs.GetString(Config.SAVE_ITEM_KEY));
		saveData.Add("SAVE_POTION_KEY", PlayerPrefs.GetString(Config.SAVE_POTION_KEY));
		saveData.Add("SAVE_QUICK_SLOT_KEY", PlayerPrefs.GetString(Config.SAVE_QUICK_SLOT_KEY));
		saveData.Add("SAVE_ROULETTE_KEY", PlayerPrefs.GetString(Config.SAVE_ROULETTE_KEY));
		saveData.Add("SAVE_MATERIAL_KEY", PlayerPrefs.GetString(Config.SAVE_MATERIAL_KEY));
		saveData.Add("SAVE_USER_INFO_KEY", PlayerPrefs.GetString(Config.SAVE_USER_INFO_KEY));
		saveData.Add("SAVE_CHARACTER_KEY", PlayerPrefs.GetString(Config.SAVE_CHARACTER_KEY));
		saveData.Add("SAVE_BOX_KEY", PlayerPrefs.GetString(Config.SAVE_BOX_KEY));
		saveData.Add("SAVE_TOWER_CLEAR_KEY", PlayerPrefs.GetString(Config.SAVE_TOWER_CLEAR_KEY));
		saveData.Add("SAVE_TOWER_ENTER_KEY", PlayerPrefs.GetString(Config.SAVE_TOWER_ENTER_KEY));
		saveData.Add("SAVE_TUTORIAL_KEY", PlayerPrefs.GetInt(Config.SAVE_TUTORIAL_KEY));
		saveData.Add("SAVE_TUTORIAL_MAKE_WEAPON_KEY", PlayerPrefs.GetInt(Config.SAVE_TUTORIAL_MAKE_WEAPON_KEY));
		saveData.Add("SAVE_TUTORIAL_TOWER_MOVE_KEY", PlayerPrefs.GetInt(Config.SAVE_TUTORIAL_TOWER_MOVE_KEY));
		saveData.Add("SAVE_UNIQUE_KEY", PlayerPrefs.GetInt(Config.SAVE_UNIQUE_KEY));

		return Json.Serialize(saveData);
	}

	/// <summary>
	/// Writes the snapshot back into PlayerPrefs only. In-memory state stays as it was until the
	/// load methods, such as LoadDatas, run again. The keys before the tower clear key are read
	/// without checks, so a missing one throws; the later ones are optional. Integers arrive as
	/// long and are narrowed to int.
	/// </summary>
	public void loadAllDatas(string json)
	{
		var dataDicts = Json.Deserialize(json) as Dictionary<string, object>;

		if (dataDicts != null)
		{
			PlayerPrefs.SetString(Config.SAVE_LAST_CONNECT_TIME_KEY, (string)dataDicts["SAVE_LAST_CONNECT_TIME_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_ACCESS_TIME_KEY, (string)dataDicts["SAVE_ACCESS_TIME_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_GOLD_KEY, (string)dataDicts["SAVE_GOLD_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_CASH_KEY, (string)dataDicts["SAVE_CASH_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_TOWER_TICKET_KEY, (string)dataDicts["SAVE_TOWER_TICKET_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_ACHIEVEMENTS_KEY, (string)dataDicts["SAVE_ACHIEVEMENTS_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_MAKE_WEAPON_RECORD, (string)dataDicts["SAVE_MAKE_WEAPON_RECORD"]);
			PlayerPrefs.SetString(Config.SAVE_ATTENDANCE_KEY, (string)dataDicts["SAVE_ATTENDANCE_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_COLLECT_KEY, (string)dataDicts["SAVE_COLLECT_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_WEAPON_KEY, (string)dataDicts["SAVE_WEAPON_KEY"]);

			PlayerPrefs.SetInt(Config.SAVE_HIGH_WEAPON_ID_KEY, (int)((long)dataDicts["SAVE_HIGH_WEAPON_ID_KEY"]));

			PlayerPrefs.SetString(Config.SAVE_ITEM_KEY, (string)dataDicts["SAVE_ITEM_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_POTION_KEY, (string)dataDicts["SAVE_POTION_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_QUICK_SLOT_KEY, (string)dataDicts["SAVE_QUICK_SLOT_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_ROULETTE_KEY, (string)dataDicts["SAVE_ROULETTE_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_MATERIAL_KEY, (string)dataDicts["SAVE_MATERIAL_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_USER_INFO_KEY, (string)dataDicts["SAVE_USER_INFO_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_CHARACTER_KEY, (string)dataDicts["SAVE_CHARACTER_KEY"]);
			PlayerPrefs.SetString(Config.SAVE_BOX_KEY, (string)dataDicts["SAVE_BOX_KEY"]);

			if (dataDicts.ContainsKey("SAVE_TOWER_CLEAR_KEY"))
			{
				PlayerPrefs.SetString(Config.SAVE_TOWER_CLEAR_KEY, (string)dataDicts["SAVE_TOWER_CLEAR_KEY"]);
			}

			if (dataDicts.ContainsKey("SAVE_TOWER_ENTER_KEY"))
			{
				PlayerPrefs.SetString(Config.SAVE_TOWER_ENTER_KEY, (string)dataDicts["SAVE_TOWER_ENTER_KEY"]);
			}
			if (dataDicts.ContainsKey("SAVE_TUTORIAL_KEY"))
			{
				PlayerPrefs.SetInt(Config.SAVE_TUTORIAL_KEY, (int)((long)dataDicts["SAVE_TUTORIAL_KEY"]));
			}
			if (dataDicts.ContainsKey("SAVE_TUTORIAL_MAKE_WEAPON_KEY"))
			{
				PlayerPrefs.SetInt(Config.SAVE_TUTORIAL_MAKE_WEAPON_KEY, (int)((long)dataDicts["SAVE_TUTORIAL_MAKE_WEAPON_KEY"]));
			}
			if (dataDicts.ContainsKey("SAVE_TUTORIAL_TOWER_MOVE_KEY"))
			{
				PlayerPrefs.SetInt(Config.SAVE_TUTORIAL_TOWER_MOVE_KEY, (int)((long)dataDicts["SAVE_TUTORIAL_TOWER_MOVE_KEY"]));
			}

			if (dataDicts.ContainsKey("SAVE_UNIQUE_KEY"))
			{
				PlayerPrefs.SetInt(Config.SAVE_UNIQUE_KEY, (int)((long)dataDicts["SAVE_UNIQUE_KEY"]));
			}
		}
	}

	/// <summary>
	/// Runs the table loads only while CharacterTable is empty, so later calls do nothing. Tables
	/// are read through static accessors such as CharacterTable.GetData, so the local instances
	/// only exist to call loadDatas.
	/// </summary>
	public static void LoadStaticData()
	{
		if (CharacterTable.Datas.Count <= 0)
		{
			// 캐릭터 테이블
			CharacterTable characters = new CharacterTable();
			characters.loadDatas();
			// 캐릭터 유닛 테이블
			UnitTable units = new UnitTable();
			units.loadDatas();
			// 인챈트 테이블
			EnchantTable enchants = new EnchantTable();
			enchants.loadDatas();
			// 포션 테이블
			PotionTable potions = new PotionTable();
			potions.loadDatas();
			// 재료 테이블
			MaterialTable materials = new MaterialTable();
			materials.loadDatas();
			// 펫 테이블
			PetTable pets = new PetTable();
			pets.loadDatas();
			// 상점 테이블
			ShopTable shop = new ShopTable();
			shop.loadDatas();
			// 스킬 테이블
			SkillTable skills = new SkillTable();
			skills.loadDatas();
			// 타워 테이블
			TowerTable towers = new TowerTable();
			towers.loadDatas();
			// 무기 테이블
			WeaponTable weapons = new WeaponTable();
			weapons.loadDatas();
			// 박스 테이블
			BoxTable boxs = new BoxTable();
			boxs.loadDatas();
			// 레시피 테이블
			RecipeTable recipes = new RecipeTable();
			recipes.loadDatas();
			// 무기 인챈트 테이블
			WeaponEnchantTable weaponEnchants = new WeaponEnchantTable();
			weaponEnchants.loadDatas();
			// 각성 테이블
			AwakenTable awakens = new AwakenTable();
			awakens.loadDatas();
			// 아이템 테이블
			ItemTable items = new ItemTable();
			items.loadDatas();
			// 박스 보상 테이블
			BoxRewardTable boxRewards = new BoxRewardTable();
			boxRewards.loadDatas();
			// 업적 테이블
			AchievementTable achievements = new AchievementTable();
			achievements.loadDatas();
			// 오프라인 보상 테이블
			OfflineRewardInfoTable offlineRewardInfos = new OfflineRewardInfoTable();
			offlineRewardInfos.loadDatas();
			// 오프라인 보상 테이블
			OfflineRewardTable offlineRewards = new OfflineRewardTable();
			offlineRewards.loadDatas();
			// 보상풀 테이블
			RewardPoolTable rewardPools = new RewardPoolTable();
			rewardPools.loadDatas();
			// 튜토리얼 테이블
			TutorialTable tutorials = new TutorialTable();
			tutorials.loadDatas();

			CouponTable coupons = new CouponTable();
			coupons.loadDatas();

		}
	}
	#endregion

#region Ad
	/// <summary>
	/// Menu moves since the last interstitial. MoveMenu and ClearMoveMenuCount reset it, and it is
	/// not saved.
	/// </summary>
	private int m_menuMoveCount = 0;

	// 메뉴 이동 횟수에 따라 전면 광고 노출
	public void MoveMenu(Action finishCallback)
	{
		// Example with a limit of 3: the first two moves run the callback at once, and the third
		// resets the count, shows the ad and runs the callback once the ad finishes, whether or
		// not it succeeded.
		m_menuMoveCount++;
		if (Config.WATCH_AD_MENU_MOVE_COUNT <= m_menuMoveCount)
		{
			m_menuMoveCount = 0;
			Singleton<AdvertisementManager>.Instance.ShowInterstitial((bool success) =>
			{
				if (finishCallback != null)
				{
					finishCallback();
				}
			});
		}
		else
		{
			if (finishCallback != null)
			{
				finishCallback();
			}
		}
	}

	public void ClearMoveMenuCount()
	{
		m_menuMoveCount = 0;
	}
#endregion

#region SleepMode
	/// <summary>
	/// Stored as 1 or 0. The setter sets the frame rate (the sleep frame rate or 60), saves the
	/// flag and hides the water while sleeping. Reading the getter only reads the flag and changes
	/// no settings.
	/// </summary>
	static public bool IsSleepMode
	{
		get { return 1 == PlayerPrefs.GetInt(SLEEP_MODE_KEY, 0); }
		set
		{
			Application.targetFrameRate = value ? Config.SLEEP_MODE_FRAME : 60;
			PlayerPrefs.SetInt(SLEEP_MODE_KEY, value ? 1 : 0);
			if (UI_Singleton<GameLayer>.Instance)
			{
				UI_Singleton<GameLayer>.Instance.SetVisibleWater(!value);
			}
		}
	}
#endregion

#region GPGS
	// 리더보드
	public void ShowLeaderboard()
	{
        // The indicator shows while connecting. If not connected, both connect and disconnect
        // handlers are attached; whichever fires first removes the handlers and either shows the
        // board or hides the indicator.
        CommonIndicatorManager.Show();
		if(UM_GameServiceManager.Instance.IsConnected)
		{
            CommonIndicatorManager.Hide();
			UM_GameServiceManager.Instance.ShowLeaderBoardUI(Config.LEADERBOARD_DPS_RANKING);
		}
		else
		{
			UM_GameServiceManager.Instance.Connect();
            UM_GameServiceManager.OnPlayerConnected += onConnectedLeaderBoard;
            UM_GameServiceManager.OnPlayerDisconnected += gameServiceDisconnected;
		}
	}

	private void onConnectedLeaderBoard()
	{
		CommonIndicatorManager.Hide();
        UM_GameServiceManager.OnPlayerConnected -= onConnectedLeaderBoard;
        UM_GameServiceManager.OnPlayerDisconnected -= gameServiceDisconnected;
        UM_GameServiceManager.Instance.ShowLeaderBoardUI(Config.LEADERBOARD_DPS_RANKING);
	}

	// 점수 제출
	public void SubmitHighScore(long score, Action<bool> finishedCallback)
	{
        // The score and callback are kept in fields because the connect and result handlers run
        // later. A second call before completion replaces them.
        m_submitScore = score;
        m_submitScoreFinishedCllaback = finishedCallback;

		CommonIndicatorManager.Show();
        if (UM_GameServiceManager.Instance.IsConnected)
        {
			CommonIndicatorManager.Hide();
            submitScore();
        }
        else
        {
            UM_GameServiceManager.Instance.Connect();
            UM_GameServiceManager.OnPlayerConnected += submitScoreConnected;
            UM_GameServiceManager.OnPlayerDisconnected += gameServiceDisconnected;
        }
    }

    /// <summary>
    /// Only the connect handler is removed here; the disconnect handler stays attached until it
    /// fires.
    /// </summary>
    private void submitScoreConnected()
    {
        UM_GameServiceManager.OnPlayerConnected -= submitScoreConnected;
        submitScore();
	}

	/// <summary>
	/// Removes every connect handler this class may have attached, hides the indicator and reports
	/// false to any pending submit callback once.
	/// </summary>
	private void gameServiceDisconnected()
	{
		UM_GameServiceManager.OnPlayerDisconnected -= gameServiceDisconnected;
		UM_GameServiceManager.OnPlayerConnected -= onConnectedLeaderBoard;
		UM_GameServiceManager.OnPlayerConnected -= submitScoreConnected;

		CommonIndicatorManager.Hide();
		if (m_submitScoreFinishedCllaback != null)
		{
			m_submitScoreFinishedCllaback(false);
			m_submitScoreFinishedCllaback = null;
		}
	}

	/// <summary>
	/// Subscribes before submitting so the result event is not missed.
	/// </summary>
	private void submitScore()
	{
        UM_GameServiceManager.ActionScoreSubmitted += HandleActionScoreSubmitted;
        UM_GameServiceManager.Instance.SubmitScore(Config.LEADERBOARD_DPS_RANKING, m_submitScore, 0);
    }

	/// <summary>
	/// Unsubscribes, then reports the result to the pending callback once and clears it, so a later
	/// disconnect cannot report again.
	/// </summary>
	private void HandleActionScoreSubmitted (UM_LeaderboardResult res) 
	{
        CommonIndicatorManager.Hide();
		UM_GameServiceManager.ActionScoreSubmitted -= HandleActionScoreSubmitted;

		if (m_submitScoreFinishedCllaback != null)
		{
			m_submitScoreFinishedCllaback(res.IsSucceeded);
			m_submitScoreFinishedCllaback = null;
		}

		if (res.IsSucceeded)
		{
			UM_Score score = res.Leaderboard.GetCurrentPlayerScore (UM_TimeSpan.ALL_TIME, UM_CollectionType.PUBLIC);
			if (score != null)
			{
				Debug.Log ("Score submitted, new player high score: " + score.LongScore);
			}
		}
		else 
		{
			Debug.Log("Score submission failed: " + res.Error.Code + " / " +  res.Error.Description);
		}
	}

	/// <summary>
	/// Pending submit state set by SubmitHighScore. The callback is cleared after one report.
	/// </summary>
	private long m_submitScore = 0;
	private Action<bool> m_submitScoreFinishedCllaback = null;
#endregion
}
