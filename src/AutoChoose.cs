/*
 * Picks up to six equipment items automatically and then smelts them, asking for confirmation when
 * needed. onAutoChooseClick fills the static choosedEquip list from the equipment model and
 * dispatches SMELT_SELECTED_EQUIPS. onSmeltClick reads that same list, builds one smelt request,
 * and either sends it at once or routes it through a confirm panel. Because the list is shared
 * static state, onSmeltClick has nothing to send until onAutoChooseClick has run. The list is
 * reset to null after each smelt attempt that finds items.
 */
using UnityEngine;
using System.Collections.Generic;

using EquipOpr;
using Equip;

public class AutoChoose : MonoBehaviour
{
    /// <summary>
    /// Shared by both click handlers; when it is null or empty, onSmeltClick returns without
    /// sending anything.
    /// </summary>
    public static List<Equip.EquipInfo> choosedEquip = null;

	void Start () 
    {}
	
	void Update () 
    {}

    public void onAutoChooseClick()
    {
        EquipModel model = ModelManager.Instance.GetModel<EquipModel>();
        choosedEquip = model.getEquipByPartAndProfToQuality(-1,0,EquipModel.SortType.DESC);
        // Keeps only the first six entries; for example, 9 results lose indexes 6 to 8.
        if (choosedEquip.Count > 6) 
        {
            choosedEquip.RemoveRange(6,choosedEquip.Count - 6);
        }
        ModelManager.Instance.kDispatcher.Dispach( EquipOprCommand.SMELT_SELECTED_EQUIPS );
    }

    public void onSmeltClick()
    {
        if (choosedEquip == null || choosedEquip.Count == 0) 
        {
            return;
        }

        EquipOpr.HPEquipSmelt para = new EquipOpr.HPEquipSmelt();

        // 0 sends straight away; 1 and 2 each pick a different confirm message.
        int warning = 0;
        int excnt = 0;
        equipData eqdata;
        Player.RoleInfo roleInfo = ModelManager.Instance.GetModel<RoleModel>().mainRole;
        foreach (Equip.EquipInfo eqinfo in choosedEquip) 
        {
            // Caps the request at six items, even if choosedEquip was filled by some other path.
            if (excnt > 5) 
			{
				break;
			}
			excnt ++;
            para.equipId.Add( eqinfo.id );
            eqdata = DataManager.Instance.GetData<equipData>(eqinfo.equipId);
            // The level warning takes precedence. Once warning is 1, the quality check below no
            // longer applies.
            if (eqdata.level > roleInfo.level + 10) 
            {
                warning = 1; //等级差距大于10级
            }
            if (warning == 0 && eqdata.quality == 5) 
            {
                warning = 2; //包含红色装备
            }
        }

        if (para.equipId.Count > 0) 
        {
            if (warning == 0) 
            {
                PacketManager.getInstance().sendProto( 5019, para );
            }
            else if (warning == 1) 
            {
                Params param = new Params();
                param.Set("title", DataManager.Instance.parseLanSymbol("@ConfirmToRefresh_Title"));
    
                param.Set("text", DataManager.Instance.parseLanSymbol("@SmeltConfirm_LvMsg"));
                // The lambda captures para, so the request can still be sent after choosedEquip is
                // cleared below.
                param.Set("onOKButtonClick", new TipPanel.OKButtoClickDelegate(
                    () =>
                    { 
                        PacketManager.getInstance().sendProto( 5019, para );
                    }));
                ApplicationFacade.GetInstance().SendNotification("ShowConfirmPanel",param);

            }
            else if (warning == 2) 
            {
                Params param = new Params();
                param.Set("title", DataManager.Instance.parseLanSymbol("@ConfirmToRefresh_Title"));
                param.Set("text", DataManager.Instance.parseLanSymbol("@SmeltConfirm_Msg"));
                param.Set("onOKButtonClick", new TipPanel.OKButtoClickDelegate(
                    () =>
                    { 
                        PacketManager.getInstance().sendProto( 5019, para );
                    }));
                ApplicationFacade.GetInstance().SendNotification("ShowConfirmPanel",param);
            }
        }

        choosedEquip = null;
    }
}
