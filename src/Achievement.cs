/*
 * Tracks one achievement's progress value, level and claim status against its table data. AddValue
 * raises progress and marks the achievement Complete when the current level's goal is crossed.
 * onReward pays that level's reward, moves progress on according to the tab, then saves through
 * the achievement manager and refreshes badges. The dictionary constructor reads back what
 * getSaveData writes, under the keys ID, Value, Level and Status.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievement : Nullable
{
	public enum Status
	{
		Complete,
		Progress,
		Reward,
		None,
	}

	public AchievementData Data;

	public int value {
		get;
		protected set;
	}

	public int level {
		get;
		protected set;
	}

	public Status status = Status.None;

	public bool isAllComplete {
		get {
			// Repeat achievements never count as finished. A Normal one counts as finished only
			// when its status is Reward and its level has reached MaxLevel. Any other tab always
			// counts as finished.
			if(Data.Tab == AchievementTab.Repeat) {
				return false;
			}else if (Data.Tab == AchievementTab.Normal && (status != Status.Reward || Data.MaxLevel > level)) {
				return false;
			}
			return true;
		}
	}

	public Achievement(AchievementData data) {
		this.Data = data;
	}

	public Achievement(Dictionary<string, object> dict) {
		int id = (int)((long)dict["ID"]);
		value = (int)((long)dict["Value"]);
		level = (int)((long)dict["Level"]);
		status = Util.Parse<Status>((string)dict["Status"]);
		Data = AchievementTable.GetData(id);
	}

	public Dictionary<string, object> getSaveData() {
		Dictionary<string, object> result = new Dictionary<string, object>();
		result.Add("ID", Data.id);
		result.Add("Value", value);
		result.Add("Level", level);
		result.Add("Status", status.ToString());
		return result;
	}

	public void AddValue(int v) {
		int prev = value;
		value += v;

		if(Data.Tab == AchievementTab.Repeat) {
			value = Mathf.Min(value, Data.Goals[level]);
		}
		// Completion fires only when this call crosses the goal: with a goal of 10, going from 8
		// to 12 sets Complete, but going from 12 to 15 does not.
		if( Data.Goals.Length > level && prev < Data.Goals[level] && value >= Data.Goals[level]) {
			status = Status.Complete;
			UI_Singleton<BadgeManager>.Instance.UpdateAchievement();
		}
	}

	public int GetGoal() {
		return Data.GetGoal(level);
	}

	public RewardType GetRewardType() {
		return Data.GetRewardType(level);
	}

	public int GetRewardItemId() {
		return Data.GetRewardItemId(level);
	}

	public int GetRewardItemValue() {
		return Data.GetRewardValue(level);
	}

	public bool onReward() {
		if (Status.Complete != status) {
			return false;
		}

		if (RewardType.Gold == GetRewardType()) {
			Wealth.Instance.AddGold(GetRewardItemValue());
		}
		else if (RewardType.Diamond == GetRewardType()) {
			Wealth.Instance.AddCash(GetRewardItemValue());
		}
		else if (RewardType.Item == GetRewardType()) {
			DH_Singleton<ItemManager>.Instance.AddItem(GetRewardItemId(), GetRewardItemValue());
		} else if(RewardType.TowerTicket == GetRewardType()) {
			Wealth.Instance.AddTowerTicket(GetRewardItemValue());
		}

		if (AchievementTab.Normal == Data.Tab) {
			++level;
			status = Status.Reward;
			// Normal progress is not reduced on a claim. With a value of 25 and a next goal of 20,
			// the achievement becomes claimable again at once.
			if (false == isAllComplete && value >= GetGoal()) {
				status = Status.Complete;
			}
		}
		else if(AchievementTab.Repeat == Data.Tab) {
			// Repeat claims keep the level and subtract its goal, which AddValue caps the value
			// at, so 5 of 5 becomes 0.
			status = Status.Progress;
			value -= Data.GetGoal(level);
		}

		DH_Singleton<AchievementManager>.Instance.saveAchievements();
		UI_Singleton<BadgeManager>.Instance.UpdateAchievement();
		return true;
	}
}
