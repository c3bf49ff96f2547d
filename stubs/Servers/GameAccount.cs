// Stand-in for the game server's record of one account: what the stand-in game server keeps for a player, in memory.
using System;
using System.Collections.Generic;

public class GameAccount
{
    public int playerId;
    public DateTime created = DateTime.Today;
    public Player.HPPlayerAttr attr = new Player.HPPlayerAttr();
    public List<Player.RoleInfo> roles = new List<Player.RoleInfo>();
    public List<Equip.EquipInfo> bag = new List<Equip.EquipInfo>();
    public List<Skill.SkillInfo> skills = new List<Skill.SkillInfo>();
    public Dictionary<int, Skill.HPSkillInfo> slots = new Dictionary<int, Skill.HPSkillInfo>();
    public List<Player.MailInfo> mails = new List<Player.MailInfo>();
    public List<Mission.HPMissionInfo> missions = new List<Mission.HPMissionInfo>();
    public Equip.EquipInfo offer;
    public int freeRefreshTimes = 3;
    public bool rechargeGiftFetched;

    public Player.RoleInfo MainRole()
    {
        return roles.Find(r => r.type == 1);
    }

    public int RegistDay()
    {
        return (DateTime.Today - created).Days + 1;
    }
}
