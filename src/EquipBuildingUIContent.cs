/*
 * Equipment forging panel that shows the smelt value needed, the free refresh count and the
 * offered equipment. show(Params) unwraps an HPEquipSmeltInfoRet, hands its equipInfo to the
 * EquipPanel base and then fills the labels. Both show overloads subscribe to the refresh and
 * created events, and hide unsubscribes from them. A refresh event replaces the stored reply and
 * redraws the panel, while a created event closes the pop-up. The button handlers send requests
 * and start the equipment loading indicator.
 */
using UnityEngine;

public class EquipBuildingUIContent : EquipPanel
{
	private EquipOpr.HPEquipSmeltInfoRet smeltInfoRet;
	public UILabel refrashTime;
	public UILabel smeltValue;

	public override void show (Params param)
	{
		// The base receives only equipInfo, under the same PROTO_VO key.
		smeltInfoRet = param.Get("PROTO_VO") as EquipOpr.HPEquipSmeltInfoRet;
		Equip.EquipInfo equipinfo = smeltInfoRet.equipInfo;

		Params _param = new Params ();
		_param.Set ("PROTO_VO", equipinfo);
		base.show (_param);

		UpdateInfo ();
        ModelManager.Instance.AddModelListenner(EquipOprCommand.EQUIP_REFRASHED, this.Refrash);
        ModelManager.Instance.AddModelListenner(EquipOprCommand.EQUIP_CREATED, this.OnCreated);
	}

    public override void show()
    {
        base.show();
        ModelManager.Instance.AddModelListenner(EquipOprCommand.EQUIP_REFRASHED, this.Refrash);
        ModelManager.Instance.AddModelListenner(EquipOprCommand.EQUIP_CREATED, this.OnCreated);
    }
    public override void hide()
    {
        base.hide();
        ModelManager.Instance.RemoveModelListener(EquipOprCommand.EQUIP_REFRASHED, this.Refrash);
        ModelManager.Instance.RemoveModelListener(EquipOprCommand.EQUIP_CREATED, this.OnCreated);
    }
    private void OnCreated(KBaseEvent<string, KEventArgs> args)
    {
        base.ClosePop();
    }
    private void Refrash(KBaseEvent<string, KEventArgs> args)
    {
        smeltInfoRet = args.data.Get("PROTO_VO") as EquipOpr.HPEquipSmeltInfoRet;
        // equipInfo is the base panel's field and must be set before UpdateView and UpdateInfo
        // read it.
        equipInfo = smeltInfoRet.equipInfo;
        UpdateView();
        UpdateInfo();
    }
	private void UpdateInfo()
	{
		equipData data = dataManager.GetData<equipData>(equipInfo.equipId);
		refrashTime.text = smeltInfoRet.freeRefreshTimes.ToString ();
        string value = string.Empty;
        // When GetGodlyId is positive, the need is fixed at 5000 instead of the table's
        // forgeSmeltNeed.
        int smeltNeed = (EquipModel.GetGodlyId(equipInfo) > 0)?5000:data.forgeSmeltNeed;

        // Green prefix when the owned smelt value covers the need, red otherwise; for example,
        // owning 4000 against a need of 5000 shows red.
        if (this.GetModel<PlayerBasicInfoModel>().getSmeltValue()>= smeltNeed)
        {
			value = "[00ff00]";
		}
		else
		{
			value = "[ff0000]";
		}
        smeltValue.text = value +  GetLangValueByParams("@CurrentOwnInfo", new string[] { smeltNeed.ToString(), this.GetModel<PlayerBasicInfoModel>().getSmeltValue().ToString() });
	}

	public override void Awake()
	{
		base.Awake ();

	}

	public void RefrashBuildingInfo()
    {
        // Free refreshes are sent straight away; otherwise the player must confirm first, and the
        // confirm panel's OK calls SendRefrash.
        if (smeltInfoRet.freeRefreshTimes > 0)
        {
            SendRefrash();
        }
        else
        {
            Params param = new Params();
            param.Set("title", DataManager.Instance.parseLanSymbol("@ConfirmToRefresh_Title"));
            param.Set("text", GetLangValueByParams("@ConfirmToRefresh_Msg", new string[] { "20" }));
            param.Set("onOKButtonClick", new TipPanel.OKButtoClickDelegate(SendRefrash));
            SendNotification("ShowConfirmPanel", param);
        }
	}

    private void SendRefrash()
    {

        EquipOpr.HPEquipCreateAvailableRefresh refrashquip = new EquipOpr.HPEquipCreateAvailableRefresh();
        PacketManager.getInstance().sendProto(5017, refrashquip);
        LoadingMCManager.Instance.StartLoading(EquipOprCommand.EQUIP_LOADINGNAME);
    }

	public void StartBuildingEquip()
	{
		EquipOpr.HPEquipCreate createquip = new EquipOpr.HPEquipCreate ();
		PacketManager.getInstance ().sendProto (5021, createquip);
		LoadingMCManager.Instance.StartLoading (EquipOprCommand.EQUIP_LOADINGNAME);
	}
}
