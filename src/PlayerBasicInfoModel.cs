/// <summary>
/// The player's currencies and VIP state, as last pushed by the server.
/// </summary>
public class PlayerBasicInfoModel : BaseModel
{
    /// <summary>
    /// These fields copy the last HPPlayerAttr passed to SetAttr and keep their default values
    /// until the first call.
    /// </summary>
    private long coin;
    private int gold;
    private int vipLevel;
    private int recharge;
    private int smeltValue;
    private bool giftFetched;

    /// <summary>
    /// Stays false until the first SetAttr; before that, the getters return zero or false.
    /// </summary>
    public bool IsInit { get; private set; }

    /// <summary>
    /// Overwrites every field from attr, so each push fully replaces the previous one.
    /// </summary>
    public void SetAttr(Player.HPPlayerAttr attr)
    {
        coin = attr.coin;
        gold = attr.gold;
        vipLevel = attr.vipLevel;
        recharge = attr.recharge;
        smeltValue = attr.smeltValue;
        giftFetched = attr.giftFetched;
        IsInit = true;
    }

    public bool IsFetchGift()
    {
        return giftFetched;
    }

    public long getCoin()
    {
        return coin;
    }

    public int getGold()
    {
        return gold;
    }

    public int getVipLevel()
    {
        return vipLevel;
    }

    public int getRecharge()
    {
        return recharge;
    }

    public int getSmeltValue()
    {
        return smeltValue;
    }
}
