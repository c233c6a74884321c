using System;
using System.Collections.Generic;

/// <summary>
/// Game rules read from the config files, and the one text format of rewards that every config
/// file uses: rewards separated by ',', each "Gold:&lt;amount&gt;", "PetPoint:&lt;amount&gt;",
/// "Gift:&lt;id&gt;" or "Item:&lt;PurchasedItem&gt;:&lt;count&gt;[:&lt;hours it lasts&gt;]", e.g.
/// "Gold:100,Item:ItemDrawChance:2".
/// </summary>
public class CapsConfig
{
    public class HardStage
    {
        public int StageNum;
    }

    public class MapBlocker
    {
        public int Stage;
    }

    public static List<HardStage> HardStages = new List<HardStage>();

    /// <summary>
    /// The blockers of each map area, in the order of the area's Blocker1, Blocker2... nodes.
    /// </summary>
    public static List<List<MapBlocker>> MapBlockers = new List<List<MapBlocker>>();

    public static float[] MapAreaEndPoszArray = new float[0];

    /// <summary>
    /// Reads "HardStages" (stage numbers separated by ',') and "MapBlockers" (the blocker stages
    /// of each map area separated by ',', the areas by ';').
    /// </summary>
    public static void Init(ConfigOperator config)
    {
        HardStages = new List<HardStage>();
        foreach (string stage in config.GetStringValue("HardStages").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            HardStages.Add(new HardStage { StageNum = TypeExtend.ToInt(stage) });
        }
        MapBlockers = new List<List<MapBlocker>>();
        foreach (string area in config.GetStringValue("MapBlockers").Split(';'))
        {
            List<MapBlocker> blockers = new List<MapBlocker>();
            foreach (string stage in area.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                blockers.Add(new MapBlocker { Stage = TypeExtend.ToInt(stage) });
            }
            MapBlockers.Add(blockers);
        }
    }

    public static GameRewards TranslateStrToRewards(string s)
    {
        GameRewards rewards = new GameRewards();
        foreach (string item in s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = item.Trim().Split(':');
            GameRewards.RewardValue value = new GameRewards.RewardValue();
            value.Type = (GameRewardType)Enum.Parse(typeof(GameRewardType), parts[0]);
            if (value.Type == GameRewardType.Item)
            {
                value.ItemId = (PurchasedItem)Enum.Parse(typeof(PurchasedItem), parts[1]);
                value.Value = TypeExtend.ToInt(parts[2]);
                value.TimeLimit = parts.Length > 3 ? TypeExtend.ToInt(parts[3]) : 0;
            }
            else
            {
                value.Value = TypeExtend.ToInt(parts[1]);
            }
            rewards.Items.Add(value);
        }
        return rewards;
    }
}
