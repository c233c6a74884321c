using System;
using System.Collections.Generic;

public class UIUnlockItem : UIWindow
{
    public void SetRewards(List<GameRewards.RewardValue> rewards) { throw new NotImplementedException("Riddle boxes"); }
}
