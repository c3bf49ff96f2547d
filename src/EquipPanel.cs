/// <summary>
/// Base of the equipment screens: show(Params) keeps "PROTO_VO" (an EquipInfo, or a smelt reply
/// holding one) in equipInfo and draws it, without calling show().
/// </summary>
public class EquipPanel : KUIContent
{
    private static string[] qualityNames = { string.Empty, "白色", "绿色", "蓝色", "紫色", "红色" };

    protected Equip.EquipInfo equipInfo;

    public override void show(Params param)
    {
        object vo = param.Get("PROTO_VO");
        EquipOpr.HPEquipSmeltInfoRet smeltInfoRet = vo as EquipOpr.HPEquipSmeltInfoRet;
        equipInfo = smeltInfoRet != null ? smeltInfoRet.equipInfo : vo as Equip.EquipInfo;
        UpdateView();
    }

    public void UpdateView()
    {
        equipData data = dataManager.GetData<equipData>(equipInfo.equipId);
        transform.Find("Name").GetComponent<UILabel>().text = data.name;
        transform.Find("Level").GetComponent<UILabel>().text = data.level + "级";
        transform.Find("Quality").GetComponent<UILabel>().text = qualityNames[data.quality];
    }
}
