/// <summary>
/// Event names of the daily gift screen.
/// </summary>
public class DailyGiftPanel
{
    public static string MissionUpdata = "DailyGiftPanel.MissionUpdata";
    public static string CDKey = "DailyGiftPanel.CDKey";
}
