/*
 * Handles recharge packets. For subcode 6004 it decodes the shop list, then sends RECHARGE_INFO
 * with the items and first-recharge ratio. It also sends FIRST_RECHARGE_ICON, saying whether any
 * listed item has that ratio.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Proto;


public class RechargeCommand : PureMVC.Patterns.MacroCommand
{

	public static string RECHARGE_INFO = "RECHARGE_INFO";
	public static string FIRST_RECHARGE_ICON = "FIRST_RECHARGE_ICON";


	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
		base.Execute(notification);
		Packet packet = notification.Body as Packet;

		Stream stream = packet.generateStream();
		int op = packet.getSubcode();
		// Adding 10000 puts subcodes into opcode numbering, so subcode 6004 matches case 16004;
		// any other subcode is ignored.
		switch (10000 + op)
		{
			case 16004:
				Recharge.HPShopListSync shopListSync = ProtoBuf.Serializer.Deserialize<Recharge.HPShopListSync>(stream);
				
				KEventArgs e = new KEventArgs();
				e.data["items"] = shopListSync.shopItems;
				e.data["firstRechargeRatio"] = shopListSync.firstRechargeRatio;
				ModelManager.Instance.kDispatcher.Dispach(RECHARGE_INFO, e);

				checkFirstRecharge(shopListSync.shopItems, shopListSync.firstRechargeRatio);

				break;
		}
	}

	/// <summary>
	/// status is true when at least one item's ratio equals the given ratio; an empty list gives
	/// false.
	/// </summary>
	private void checkFirstRecharge(List<Recharge.ShopItem> list, int ratio)
	{
		bool status = false;
		foreach (var item in list)
		{
			if (item.ratio == ratio)
			{
				status = true;
				break;
			}
		}
		KEventArgs e = new KEventArgs();
		e.data["status"] = status;
		e.data["firstRechargeRatio"] = ratio;
		ModelManager.Instance.kDispatcher.Dispach(FIRST_RECHARGE_ICON, e);
	}

}
