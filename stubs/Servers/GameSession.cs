// Stand-in for the game server's side of one client connection: reads its requests and answers them
// from the GameServer's state (see GameServer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;

public class GameSession
{
    private GameServer server;
    private TcpClient client;
    private Stream stream;
    private GameAccount account;

    public GameSession(GameServer server, TcpClient client)
    {
        this.server = server;
        this.client = client;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            Packet packet;
            while ((packet = Packet.Read(stream)) != null)
            {
                lock (server)
                {
                    Handle(packet);
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("GameServer: connection ended: " + e.Message);
        }
        client.Close();
    }

    private void Handle(Packet packet)
    {
        int opcode = packet.getOpcode();
        if (account == null && opcode != (int)HP.code.LOGIN_C)
        {
            Console.WriteLine("GameServer: opcode " + opcode + " before login, ignored");
            return;
        }
        switch (opcode)
        {
            case (int)HP.code.LOGIN_C:
                Login(Read<Player.HPLogin>(packet));
                break;
            case 6002:
                CreateRole(Read<Player.HPRoleCreate>(packet));
                break;
            case 4001:
                Carry(Read<Skill.HPSkillCarry>(packet));
                break;
            case 4003:
                ChangeOrder(Read<Skill.HPSkillChangeOrder>(packet));
                break;
            case 5019:
                Smelt(Read<EquipOpr.HPEquipSmelt>(packet));
                break;
            case 5017:
                Refresh();
                break;
            case 5021:
                CreateEquip();
                break;
            case 16003:
                Send(16004, ShopList(Read<Recharge.HPFetchShopList>(packet).platform));
                break;
            case 16005:
                Send(16006, FirstRechargeGift());
                break;
            case 205:
                FetchGift(Read<Reward.HPFetchGift>(packet));
                break;
            case 81601:
                Activity.HPAccLoginInfoRet info = new Activity.HPAccLoginInfoRet();
                info.registDay = account.RegistDay();
                info.loginNewMcStatus = info.registDay < 9 ? 2 : 0;
                Send(81602, info);
                break;
            case 9020:
                Send((int)HP.code.ALLIANCE_ENTER_S, new Alliance.HPAllianceEnterRet());
                break;
            case (int)HP.code.SEE_OTHER_PLAYER_INFO_C:
                int playerId = Read<Snapshot.HPSeeOtherPlayerInfo>(packet).playerId;
                GameAccount other = server.accounts.Values.FirstOrDefault(a => a.playerId == playerId);
                Send(7002, other == null ? null : other.MainRole());
                break;
            default:
                Console.WriteLine("GameServer: unknown opcode " + opcode + ", ignored");
                break;
        }
    }

    private T Read<T>(Packet packet)
    {
        return ProtoBuf.Serializer.Deserialize<T>(packet.generateStream());
    }

    private void Send(int opcode, object message)
    {
        Packet.Of(opcode, message).Write(stream);
    }

    private void Login(Player.HPLogin req)
    {
        string puid = req.puid ?? string.Empty;
        if (!server.accounts.TryGetValue(puid, out account))
        {
            account = new GameAccount();
            account.playerId = server.NextId();
            account.attr.coin = 1000;
            account.attr.gold = 100;
            server.accounts[puid] = account;
        }
        SendLogin();
    }

    /// <summary>
    /// The login reply; with a main role also the skills, each role's slot lists and the register day.
    /// </summary>
    private void SendLogin()
    {
        Player.HPLoginRet ret = new Player.HPLoginRet();
        ret.playerId = account.playerId;
        ret.roleInfos = account.roles;
        ret.attr = account.attr;
        ret.equipInfos = account.bag;
        ret.mails = account.mails;
        ret.missions = account.missions;
        Send((int)HP.code.LOGIN_S, ret);
        if (account.MainRole() == null)
        {
            return;
        }
        Skill.HPSkillInfoSync sync = new Skill.HPSkillInfoSync();
        sync.skillInfos = account.skills;
        Send((int)HP.code.SKILL_INFO_SYNC_S, sync);
        foreach (Player.RoleInfo role in account.roles)
        {
            Send((int)HP.code.SKILL_SLOT_SYNC_S, account.slots[role.roleId]);
        }
        Activity.HPRegisterCycleRet cycle = new Activity.HPRegisterCycleRet();
        cycle.registDay = account.RegistDay();
        Send((int)HP.code.REGISTER_CYCLE_S, cycle);
    }

    /// <summary>
    /// Status 2 (no message on the client): no such role in roleData, an empty name, or a main role already.
    /// </summary>
    private void CreateRole(Player.HPRoleCreate req)
    {
        Dictionary<string, string> row = server.roleRows.Find(r => GameServer.Int(r, "id") == req.roleItemId);
        Player.HPRoleCreateRet ret = new Player.HPRoleCreateRet();
        if (server.NameTaken(req.roleName))
        {
            ret.status = (int)Player.HPRoleCreateRet.Status.NameExsit;
        }
        else if (row == null || string.IsNullOrEmpty(req.roleName) || account.MainRole() != null)
        {
            ret.status = 2;
        }
        Send(6003, ret);
        if (ret.status != (int)Player.HPRoleCreateRet.Status.Succ)
        {
            return;
        }
        Player.RoleInfo role = new Player.RoleInfo();
        role.roleId = server.NextId();
        role.itemId = req.roleItemId;
        role.name = req.roleName;
        role.prof = GameServer.Int(row, "prof");
        role.type = 1;
        role.level = server.StartLevel;
        account.roles.Add(role);
        AddSkills(role);
        // A piece of every equipData row (more than AutoChoose's six, some high and red); the role wears the hat.
        for (int equipId = 1; equipId <= server.equipRows.Count; equipId++)
        {
            account.bag.Add(server.NewPiece(equipId));
        }
        Player.RoleEquip worn = new Player.RoleEquip();
        worn.part = 2;
        worn.equipId = account.bag.Find(e => e.equipId == 2).id;
        role.equips.Add(worn);
        Player.MailInfo mail = new Player.MailInfo();
        mail.id = server.NextId();
        mail.type = 1;
        mail.title = "新手奖励";
        account.mails.Add(mail);
        Mission.HPMissionInfo mission = new Mission.HPMissionInfo();
        mission.missionId = 1;
        mission.tag = true;
        account.missions.Add(mission);
        SendLogin();
    }

    /// <summary>
    /// One skill per skillData row of the role's prof, in the order ChangeSkillUIContent.GetSkillDatasByProf
    /// sorts them (it pairs the role's skills with that order by index); the slot lists hold SlotCount empty slots.
    /// </summary>
    private void AddSkills(Player.RoleInfo role)
    {
        List<Dictionary<string, string>> rows = server.skillRows.FindAll(r => GameServer.Int(r, "profLimit") == role.prof);
        for (int i = 0; i < rows.Count; i++)
        {
            for (int j = i + 1; j < rows.Count; j++)
            {
                if (GameServer.Int(rows[j], "levelLimit") < GameServer.Int(rows[i], "levelLimit"))
                {
                    Dictionary<string, string> temp = rows[j];
                    rows[j] = rows[i];
                    rows[i] = temp;
                }
            }
        }
        foreach (Dictionary<string, string> row in rows)
        {
            Skill.SkillInfo skill = new Skill.SkillInfo();
            skill.id = server.NextId();
            skill.itemId = GameServer.Int(row, "id");
            skill.roleId = role.roleId;
            skill.level = 1;
            account.skills.Add(skill);
        }
        Skill.HPSkillInfo slots = new Skill.HPSkillInfo();
        slots.roleId = role.roleId;
        for (int i = 0; i < server.SlotCount(role.level); i++)
        {
            slots.skillId1.Add(0);
            slots.skillId2.Add(0);
            slots.skillId3.Add(0);
        }
        account.slots[role.roleId] = slots;
    }

    private List<int> SlotList(Skill.HPSkillInfo slots, int skillBagId)
    {
        switch (skillBagId)
        {
            case 1:
                return slots.skillId1;
            case 2:
                return slots.skillId2;
            case 3:
                return slots.skillId3;
        }
        return null;
    }

    /// <summary>
    /// The carried skills (of that role) fill the list from the front; the rest of its slots stay open (0).
    /// </summary>
    private void Carry(Skill.HPSkillCarry req)
    {
        Skill.HPSkillInfo slots;
        if (!account.slots.TryGetValue(req.roleId, out slots))
        {
            Console.WriteLine("GameServer: no role " + req.roleId);
            return;
        }
        List<int> list = SlotList(slots, req.skillBagId);
        if (list != null)
        {
            int count = list.Count;
            list.Clear();
            list.AddRange(req.skillId.Where(id => account.skills.Exists(s => s.id == id && s.roleId == req.roleId)));
            while (list.Count < count)
            {
                list.Add(0);
            }
        }
        Send((int)HP.code.SKILL_SLOT_SYNC_S, slots);
    }

    private void ChangeOrder(Skill.HPSkillChangeOrder req)
    {
        Skill.HPSkillInfo slots;
        if (!account.slots.TryGetValue(req.roleId, out slots))
        {
            Console.WriteLine("GameServer: no role " + req.roleId);
            return;
        }
        List<int> list = SlotList(slots, req.skillBagId);
        if (list != null && req.srcOrder >= 0 && req.dstOrder >= 0 && req.srcOrder < list.Count && req.dstOrder < list.Count)
        {
            int temp = list[req.srcOrder];
            list[req.srcOrder] = list[req.dstOrder];
            list[req.dstOrder] = temp;
        }
        Send(4004, slots);
    }

    private void Smelt(EquipOpr.HPEquipSmelt req)
    {
        EquipOpr.HPEquipSmeltInfoRet ret = new EquipOpr.HPEquipSmeltInfoRet();
        foreach (long id in req.equipId)
        {
            if (account.bag.RemoveAll(e => e.id == id) > 0)
            {
                ret.smeltedIds.Add(id);
            }
        }
        account.attr.smeltValue += 100 * ret.smeltedIds.Count;
        Send((int)HP.code.PLAYER_ATTR_SYNC_S, account.attr);
        account.offer = server.OfferPiece();
        ret.equipInfo = account.offer;
        ret.freeRefreshTimes = account.freeRefreshTimes;
        Send(5020, ret);
    }

    /// <summary>
    /// A free refresh while any are left, else one for 20 gold; without the gold the offer stays.
    /// </summary>
    private void Refresh()
    {
        if (account.freeRefreshTimes > 0)
        {
            account.freeRefreshTimes--;
            account.offer = server.OfferPiece();
        }
        else if (account.attr.gold >= 20)
        {
            account.attr.gold -= 20;
            Send((int)HP.code.PLAYER_ATTR_SYNC_S, account.attr);
            account.offer = server.OfferPiece();
        }
        SendOffer();
    }

    private void SendOffer()
    {
        EquipOpr.HPEquipSmeltInfoRet ret = new EquipOpr.HPEquipSmeltInfoRet();
        ret.equipInfo = account.offer;
        ret.freeRefreshTimes = account.freeRefreshTimes;
        Send(5018, ret);
    }

    /// <summary>
    /// Short of smelt value, the answer is the unchanged offer (5018), which ends the client's loading.
    /// </summary>
    private void CreateEquip()
    {
        Equip.EquipInfo piece = account.offer;
        if (piece == null)
        {
            Console.WriteLine("GameServer: nothing offered to create");
            return;
        }
        int need = server.ForgeNeed(piece);
        if (account.attr.smeltValue < need)
        {
            SendOffer();
            return;
        }
        account.attr.smeltValue -= need;
        account.bag.Add(piece);
        account.offer = null;
        Send((int)HP.code.PLAYER_ATTR_SYNC_S, account.attr);
        EquipOpr.HPEquipCreateRet ret = new EquipOpr.HPEquipCreateRet();
        ret.equipInfo = piece;
        Send(5022, ret);
    }

    /// <summary>
    /// Two gold packs and a month card (RechargeItem: type 0 is a gold pack). Before the first recharge the gold
    /// packs carry the first-recharge ratio 2; after it firstRechargeRatio is 0, which no item has. A partner
    /// platform's list (App Store payment) names its products "id.platform"; RechargeItem orders the id before the dot.
    /// </summary>
    private Recharge.HPShopListSync ShopList(string platform)
    {
        bool first = account.attr.recharge == 0;
        string dot = string.IsNullOrEmpty(platform) ? "" : "." + platform;
        Recharge.HPShopListSync ret = new Recharge.HPShopListSync();
        ret.firstRechargeRatio = first ? 2 : 0;
        ret.shopItems.Add(ShopItem("gold60" + dot, 0, 60, 6, first ? 2 : 1));
        ret.shopItems.Add(ShopItem("gold300" + dot, 0, 300, 30, first ? 2 : 1));
        ret.shopItems.Add(ShopItem("monthcard" + dot, 1, 300, 25, 1));
        return ret;
    }

    private Recharge.ShopItem ShopItem(string productId, int productType, int gold, int price, int ratio)
    {
        Recharge.ShopItem item = new Recharge.ShopItem();
        item.productId = productId;
        item.productType = productType;
        item.gold = gold;
        item.productPrice = price;
        item.ratio = ratio;
        return item;
    }

    private Reward.HPFirstRechargeGiftRet FirstRechargeGift()
    {
        Reward.HPFirstRechargeGiftRet ret = new Reward.HPFirstRechargeGiftRet();
        ret.status = account.attr.recharge == 0 ? 0 : account.rechargeGiftFetched ? 2 : 1;
        ret.items.Add(RewardItem(1, 0, 100));
        ret.items.Add(RewardItem(2, 6, 1));
        return ret;
    }

    private Reward.RewardItem RewardItem(int type, int itemId, int count)
    {
        Reward.RewardItem item = new Reward.RewardItem();
        item.type = type;
        item.itemId = itemId;
        item.count = count;
        return item;
    }

    /// <summary>
    /// Gift 1 is the new player's gift, gift 4 the first-recharge gift (once recharged).
    /// </summary>
    private void FetchGift(Reward.HPFetchGift req)
    {
        if (req.giftId == 1)
        {
            account.attr.giftFetched = true;
        }
        else if (req.giftId == 4 && account.attr.recharge > 0)
        {
            account.rechargeGiftFetched = true;
        }
        Send((int)HP.code.PLAYER_ATTR_SYNC_S, account.attr);
    }
}
