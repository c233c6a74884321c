using System.Collections.Generic;

/// <summary>
/// A list of rewards. The copy constructor copies each value, so changing the copy leaves the
/// original alone.
/// </summary>
public class GameRewards
{
    public class RewardValue
    {
        public GameRewardType Type;
        public int Value;
        public PurchasedItem ItemId;
        /// <summary>
        /// Hours an item lasts, 0 for an item that does not run out.
        /// </summary>
        public int TimeLimit;
    }

    public List<RewardValue> Items = new List<RewardValue>();

    public GameRewards()
    {
    }

    public GameRewards(GameRewards other)
    {
        foreach (RewardValue value in other.Items)
        {
            Items.Add(new RewardValue { Type = value.Type, Value = value.Value, ItemId = value.ItemId, TimeLimit = value.TimeLimit });
        }
    }
}
