using System.Collections.Generic;

/// <summary>
/// Gift bag popup: shows "giftBagId", "status" (0 not reached, 1 can fetch, 2 fetched) and the
/// rewards in "showItems" on its labels. Opened without params it keeps its texts.
/// </summary>
public class popVIPwindows : KUIContent
{
    private static string[] statusTexts = { "未达成", "可领取", "已领取" };

    public override void show(Params param)
    {
        base.show(param);
        if (param == null)
        {
            return;
        }
        transform.Find("Title").GetComponent<UILabel>().text = "礼包" + param.Get("giftBagId");
        transform.Find("Status").GetComponent<UILabel>().text = statusTexts[(int)param.Get("status")];
        string items = string.Empty;
        foreach (Reward.RewardItem item in (List<Reward.RewardItem>)param.Get("showItems"))
        {
            items += item.itemId + " x" + item.count + "\n";
        }
        transform.Find("Items").GetComponent<UILabel>().text = items.TrimEnd('\n');
    }
}
