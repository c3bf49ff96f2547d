using System.Collections.Generic;

public class ItemModel : BaseModel
{
    private List<Reward.RewardItem> firstRechargeGift = new List<Reward.RewardItem>();

    /// <summary>
    /// 0: no first recharge yet, 1: the gift can be fetched, 2: fetched.
    /// </summary>
    public int FirstRechargeGiftFlag { get; private set; }

    public void SetFirstRechargeGift(int status, List<Reward.RewardItem> items)
    {
        FirstRechargeGiftFlag = status;
        firstRechargeGift = new List<Reward.RewardItem>(items);
    }

    public List<Reward.RewardItem> GetFirstRechargeGiftInfo()
    {
        return firstRechargeGift;
    }
}
