using System.Collections.Generic;

/// <summary>
/// A reward box the player holds. What it gives is found in BoxRewardTable by the box id and the
/// way the box was gained.
/// </summary>
public class Box : Nullable
{
    private int m_id;
    private BoxRewardType m_rewardType;

    public BoxData Data { get; private set; }

    public Box(BoxData data, int id, BoxRewardType rewardType)
    {
        Data = data;
        m_id = id;
        m_rewardType = rewardType;
    }

    /// <summary>
    /// Load path: the keys match GetSaveData; numbers come back from MiniJSON as long.
    /// </summary>
    public Box(Dictionary<string, object> dict)
    {
        Data = BoxTable.GetData((int)(long)dict["BoxID"]);
        m_id = (int)(long)dict["ID"];
        m_rewardType = Util.Parse<BoxRewardType>((string)dict["RewardType"]);
    }

    public Dictionary<string, object> GetSaveData()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("BoxID", Data.id);
        dict.Add("ID", m_id);
        dict.Add("RewardType", m_rewardType.ToString());
        return dict;
    }

    /// <summary>
    /// Pays every reward pool of the box. The caller removes the box and saves.
    /// </summary>
    public void onReward()
    {
        BoxRewardData reward = BoxRewardTable.GetData(m_id, m_rewardType);
        if (reward)
        {
            for (int i = 0; i < reward.RewardPoolIDs.Length; i++)
            {
                RewardPoolData pool = RewardPoolTable.GetData(reward.RewardPoolIDs[i]);
                if (pool)
                {
                    SMUser.Instance.GainReward(pool);
                }
            }
        }
    }
}
