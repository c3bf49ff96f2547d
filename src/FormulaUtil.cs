/*
 * Client-side equipment formulas over config tables read through DataManager: strengthening
 * material counts from ratio rows, and gold for compounding, extending and swallowing from
 * equipment level, a per-part bonus and godly star experience. The part bonus comes from
 * equipSwallowPartRatio, parsed once into equipSwallowPartMap on first use.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 客户端和服务器的计算公式
/// </summary>
public class FormulaUtil
{
    private static Dictionary<int, int> equipSwallowPartMap;
    /// <summary>
    /// Parsed by getEquipSwallowPartRatio: "1_2" means part 1 adds 2 and "3_0" means part 3 adds 0;
    /// parts 1 to 10 are listed.
    /// </summary>
    static string equipSwallowPartRatio = "1_2,2_2,3_0,4_1,5_1,6_3,7_4,8_4,9_2,10_3";
    /// <summary>
    /// Indexed by part minus one in GetGodlyAttrIdByPart; each table has one entry for each part 1
    /// to 10.
    /// </summary>
    private static string[] equipPartGodlyAttr2 = { "2001", "2104", "2006", "2008", "2009", "2010", "2103", "2007", "2005", "2002" };
    private static string[] equipPartGodlyAttr1 = { "1009", "1001", "1004", "1005", "1008", "1007", "1006", "1010", "1002", "1003" };

    #region 装备
    /// <summary>
    /// 装备强化所需材料
    /// </summary>
    /// <param name="equipInfo"></param>
    /// <returns>强化所需材料</returns>
    public static int getStrengthItemCount(Equip.EquipInfo equipInfo)
    {
        equipData ed = DataManager.Instance.GetData<equipData>(equipInfo.equipId);

        // Costs are for the next level, so an item at strength 4 is priced with the ratio row for
        // strength 5.
        int strength = equipInfo.strength + 1;
        float ratio = getRatio(1, strength) * getRatio(2, ed.quality) * getRatio(3, ed.level) * getRatio(4, ed.part);
        // The product of the four ratios is truncated toward zero; a missing ratio row makes the
        // whole count 0.
        return (int)ratio;
    }
    /// <summary>
    /// 计算强化装备的各种系数
    /// type:  1:强化等级  2:品质  3:等级 4.装备类型 5.装备专精等级经验	
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static float getRatio(int type, int value)
    {
        Dictionary<int, BaseData> strengthRatioDataList = DataManager.Instance.GetAllData<equipStrengthRatioData>();
        if (strengthRatioDataList != null)
        {
            // Linear scan over all ratio rows; the first row matching both type and id wins.
            foreach (var strengthRatioDict in strengthRatioDataList)
            {
                equipStrengthRatioData esr = strengthRatioDict.Value as equipStrengthRatioData;
                if (esr.type == type)
                {
                    if (esr.id == value)
                    {
                        return esr.ratio;
                    }
                }
            }
        }
        return 0;
    }


    /// <summary>
    /// 吞噬金币公式
    /// </summary>
    /// <param name="fromEquip"></param>
    /// <param name="toEquip"></param>
    /// <returns></returns>
    public static int GetCompoundCoin(Equip.EquipInfo fromEquip,Equip.EquipInfo toEquip)
    {
        int godlyId = EquipModel.GetGodlyId(fromEquip);
        int gold = 0;  
        equipData fromEd = DataManager.Instance.GetData<equipData>(fromEquip.equipId);
        equipData toEd = DataManager.Instance.GetData<equipData>(toEquip.equipId);
        // godlyId 1 uses the target's second-slot star experience with the source's level and
        // part; godlyId 2 swaps the roles. Example: godlyId 1, toEquip.starExp2 4, source level
        // 10, part 1 (bonus 2) gives 100 * 5 * 12^2 = 72000. Any other godlyId costs 0.
        if (godlyId == 1)
        {
            gold = (int)(100 * (toEquip.starExp2 + 1) * Math.Pow(fromEd.level + getEquipSwallowPartRatio(fromEd.part), 2));
        }
        else if (godlyId == 2)
        {
            gold = (int)(100 * (fromEquip.starExp2 + 1) * Math.Pow(toEd.level + getEquipSwallowPartRatio(toEd.part), 2));
        }
        return gold;
    }

    /// <summary>
    /// 延展金币计算公式
    /// </summary>
    /// <param name="equipInfo"></param>
    /// <param name="extendedEquipInfo"></param>
    /// <returns></returns>
    public static long GetExtendsGlod(Equip.EquipInfo equipInfo, Equip.EquipInfo extendedEquipInfo)
    {
        double money = 0;
        equipData extEd = DataManager.Instance.GetData<equipData>(extendedEquipInfo.equipId);
        equipData ed = DataManager.Instance.GetData<equipData>(equipInfo.equipId);

        if (equipInfo.godlyAttrId > 0)
        {
            int totalExp = 0;
            // Sums the experience of every completed star level below the current one, e.g.
            // starLevel 3 adds rows 1 and 2.
            for (int i = 1; i < equipInfo.starLevel; i++)
            {
                godlyLevelExpData gled = DataManager.Instance.GetData<godlyLevelExpData>(i);
                totalExp += gled.exp;
            }

            // The squared difference is clamped at 0 by Max, yet the 10000 base is still added.
            // Example: extended level 20 and own level 10, both part 3 (bonus 0), no experience:
            // (400 - 100) * 120 * 1 + 10000 = 46000.
            money = Max(0, Math.Pow(extEd.level+getEquipSwallowPartRatio(extEd.part), 2) - Math.Pow(ed.level+ getEquipSwallowPartRatio(ed.part), 2)) * 120 * (totalExp + equipInfo.starExp + 1) + 10000;
        }

        if (equipInfo.godlyAttrId2 > 0)
        {
            int totalExp = 0;
            for (int i = 1; i < equipInfo.starLevel2; i++)
            {
                godlyLevelExpData gled = DataManager.Instance.GetData<godlyLevelExpData>(i);
                totalExp += gled.exp2;
            }
            
            // The second slot adds its own amount using exp2 totals; an item with neither slot
            // active costs 0.
            money += Max(0, Math.Pow(extEd.level + getEquipSwallowPartRatio(extEd.part), 2) - Math.Pow(ed.level + getEquipSwallowPartRatio(ed.part), 2)) * 120 * (totalExp + equipInfo.starExp2 + 1) + 10000;
        }

        return (long)money;
    }

    /// <summary>
    /// 得到装备类型的比值
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    private static int  getEquipSwallowPartRatio(int part)
    {
        if (equipSwallowPartMap == null)
        {
            equipSwallowPartMap = new Dictionary<int, int>();
            string[] partRaioArray = equipSwallowPartRatio.Split(',');
            foreach (string partRaio in partRaioArray)
            {
                string[] ratio = partRaio.Split('_');
                equipSwallowPartMap.Add(int.Parse(ratio[0]), int.Parse(ratio[1]));
            }
        }
        // A part with no entry in the map, for example 0 or 11, throws KeyNotFoundException.
        return equipSwallowPartMap[part];
    }


    /// <summary>
    /// 计算吞噬装备获得的金币
    /// </summary>
    /// <param name="equipInfo"></param>
    /// <returns></returns>
    public static long GetSwallowGlod(Equip.EquipInfo equipInfo, List<Equip.EquipInfo> canSwallowedEquipList)
    {
        int totalExp = 0;
        int totalExp2 = 0;
        foreach (Equip.EquipInfo item in canSwallowedEquipList)
        {
            int starExp = 0;
            for (int i = 0; i < item.starLevel - 1; i++)
            {
                godlyLevelExpData gled = DataManager.Instance.GetData<godlyLevelExpData>(i + 1);
                starExp += gled.exp;
            }

            int starExp2 = 0;
            for (int i = 0; i < item.starLevel2 - 1; i++)
            {
                godlyLevelExpData gled = DataManager.Instance.GetData<godlyLevelExpData>(i + 1);
                starExp2 += gled.exp2;
            }

            // Each item contributes its completed star levels plus current star experience, plus 1
            // when that slot has an attribute.
            totalExp += starExp + item.starExp + (item.godlyAttrId > 0 ? 1 : 0);
            totalExp2 += starExp2 + item.starExp2 + (item.godlyAttrId2 > 0 ? 1 : 0);
        }

        equipData ed = DataManager.Instance.GetData<equipData>(equipInfo.equipId);

        // Both totals are weighted by the receiving equipment's level and part, not the swallowed
        // items'. Example: totalExp 10, level 8, part 9 (bonus 2): 100 * 10 * 10^2 = 100000.
        long money = (long)(100 * totalExp * Math.Pow(ed.level + getEquipSwallowPartRatio(ed.part), 2));
        long money2 = (long)(100 * totalExp2 * Math.Pow(ed.level + getEquipSwallowPartRatio(ed.part), 2));

        return money + money2;
    }

    /// <summary>
    /// Gets the godly attribute id for the given part.
    /// </summary>
    /// <param name="part">Part.</param>
    /// <returns>The godly attribute id.</returns>
    public static int GetGodlyAttrIdByPart(int part, int id)
    {
        // id 2 selects the second table and every other id the first; part is 1-based, so part 1
        // reads index 0.
        if (id == 2)
        {
            return int.Parse(equipPartGodlyAttr2[part - 1]);
        }
        else
        {
            return int.Parse(equipPartGodlyAttr1[part - 1]);
        }
    }


    //比较大小
    public static double Max(params double[] value)
    {
        // Starting at 0 means the result is never negative: Max(0, -5) and Max() both return 0.
        double max = 0;
        foreach (var item in value)
        {
            if (item > max)
            {
                max = item;
            }
        }

        return max;
    }
    #endregion

    public static string FormatNumber(int num)
    {
        // Values of 10000 or more are shown in whole ten-thousands with a "W" suffix, truncated:
        // 25999 gives "2W", 9999 gives "9999". Negative numbers print as they are.
        if (0 < num / 10000)
        {
            return string.Format("{0}W", num/10000);
        }
        else
        {
            return string.Empty+num;
        }
    }

}
