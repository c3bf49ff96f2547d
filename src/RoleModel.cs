/*
 * The client's record of the player's roles. roleInfos holds at most one entry per roleId, and
 * mainRole is the last role seen with type 1. The RoleInfos setter and AddRoleInfo both replace an
 * entry with the same roleId and then call refreshEquip. That method passes each equipped id in
 * parts 1 to 10 of every role to EquipModel.swapEquip. Other lookups are linear scans of
 * roleInfos; roleRingInfos backs RingIsActive.
 */
using UnityEngine;
using System;
using Player;
using System.Collections.Generic;

public class RoleModel : BaseModel
{
    public const bool Is3dRole = true;
    public static string REFRESH_ROLE = "RoleRefresh";
    public static string FIGHTING_ROLE = "REPLACE_ROLE";
    public static string REFRESH_RING = "RoleModel.REFRESH_RING";

    public List<RoleInfo> roleInfos = new List<RoleInfo>();
    
    public List<RoleRingInfo> roleRingInfos = new List<RoleRingInfo>();

    public RoleInfo mainRole;

    public List<RoleInfo> RoleInfos
    {
        set
        {
            // Only when the list is null is the incoming list adopted. The loop walks a copy, since it
            // edits roleInfos, which may be that same list.
            if (roleInfos == null)
            {
                roleInfos = value;
            }

            // Example: the list holds roles 5 and 7 and the incoming list holds 7 and 9; the old 7
            // is removed and the new 7 and 9 added, giving 5, 7, 9. A replaced role moves to the
            // end.
            foreach (var item in new List<RoleInfo>(value))
            {
                if (item.type == 1)
                {
                    mainRole = item;
                }
                // GetRoleIndex reads through the RoleInfos getter, which returns this same list.
                int index = GetRoleIndex(item.roleId);
                if (index != -1)
                {
                    roleInfos.RemoveAt(index);
                }
                roleInfos.Add(item);
            }

            refreshEquip();
        }
        get
        {
            return roleInfos;
        }
    }

    public bool ContainRole(RoleInfo roleInfo)
    {
        foreach (RoleInfo item in roleInfos)
        {
            if (item.roleId == roleInfo.roleId)
            {
                return true;
            }
        }
        return false;
    }

    public void AddRoleInfo(RoleInfo roleInfo)
    {
        // A later role with type 1 takes over mainRole; a role without type 1 never clears it.
        if (roleInfo.type == 1)
        {
            mainRole = roleInfo;
        }
        int index = GetRoleIndex(roleInfo.roleId);
        if (index != -1)
        {
            roleInfos.RemoveAt(index);
        }
        roleInfos.Add(roleInfo);
        refreshEquip();
    }

    private void refreshEquip()
    {
        EquipModel equipModel = ModelManager.Instance.GetModel<EquipModel>();
        foreach (RoleInfo role in roleInfos)
        {
            // Only part numbers 1 to 10 are checked; equips with other part numbers are skipped.
            for (int part = 1; part <= 10; ++part)
            {
                long equipId = getEquipIdByPart(role, part);
                if (equipId > 0)
                {
                    equipModel.swapEquip(equipId);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first equip in that part, or 0 when the part is empty; callers treat 0 as
    /// "nothing equipped".
    /// </summary>
    public long getEquipIdByPart(RoleInfo roleInfo, int part)
    {
        foreach (RoleEquip equip in roleInfo.equips)
        {
            if (equip.part == part)
            {
                return equip.equipId;
            }
        }
        return 0;
    }

    /// <summary>
    /// Because an empty part gives 0, asking for equipId 0 returns the first role with any empty
    /// part from 1 to 10.
    /// </summary>
    public RoleInfo getEquipOwner(long equipId)
    {
        foreach (RoleInfo role in roleInfos)
        {
            for (int part = 1; part <= 10; ++part)
            {
                if (getEquipIdByPart(role, part) == equipId)
                {
                    return role;
                }
            }
        }
        return null;
    }

    public string getNameByProfessionId(string professionId)
    {
        Dictionary<int, BaseData> dict = DataManager.Instance.GetAllData<roleData>();
        roleData role = null;
        foreach (KeyValuePair<int, BaseData> item in dict)
        {
            role = item.Value as roleData;
            // "_"[0] is the char '_', so the text before the first underscore is parsed as the
            // prof: "3_1" gives 3. Non-numeric text makes int.Parse throw.
            if (role.prof == int.Parse(professionId.Split("_"[0])[0]))
            {
                return role.name;
            }
        }
        return string.Empty;
    }

    public string getMainRoleName()
    {
        if (mainRole != null)
        {
            return mainRole.name;
        }
        return string.Empty;
    }

    public int GetMainRoleLevel()
    {
        return mainRole == null ? 0 : mainRole.level;
    }

    public int GetMainRoleProf()
    {
        return mainRole == null ? 0 : mainRole.prof;
    }

    internal RoleInfo getRole(int roleId)
    {
        foreach (RoleInfo role in roleInfos)
        {
            if (role.roleId == roleId)
            {
                return role;
                
            }
        }
        return null;
    }

    public int GetRoleIndex(int id)
    {
        for (int i = 0; i < RoleInfos.Count; ++i)
        {
            if (RoleInfos[i].roleId == id)
            {
                return i;
            }
        }
        return -1;
    }

    public RoleInfo getRoleByProf(int prof)
    {
        foreach (RoleInfo role in roleInfos)
        {
            if (role.prof == prof)
            {
                return role;
            }
        }
        return null;
    }

    internal void removeEquipFromRole(RoleInfo roleInfo, long equipId)
    {
        RoleEquip removeRoleEquip = null;
        // If the id appears more than once, only the last match is removed.
        foreach (RoleEquip roleEquip in roleInfo.equips)
        {
            if (roleEquip.equipId == equipId)
            {
                removeRoleEquip = roleEquip;
            }
        }
        if (removeRoleEquip != null)
        {
            roleInfo.equips.Remove(removeRoleEquip);
        }
    }



    /// <summary>
    /// A ring counts as active when any RoleRingInfo has that itemId; an empty list gives false.
    /// </summary>
    public bool RingIsActive(int id)
    {
        bool isActive = false;

        foreach (RoleRingInfo item in roleRingInfos)
        {
            if (item.itemId == id)
            {
                isActive = true;
                break;
            }
        }

        return isActive;
    }

    
}
