using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's equipment. Pieces worn by a role (swapEquip) stay known but are left out of bag
/// queries.
/// </summary>
public class EquipModel : BaseModel
{
    public enum SortType
    {
        DESC
    }

    public List<Equip.EquipInfo> equips = new List<Equip.EquipInfo>();
    private HashSet<long> wornIds = new HashSet<long>();

    public void SetEquips(List<Equip.EquipInfo> list)
    {
        equips = new List<Equip.EquipInfo>(list);
    }

    /// <summary>
    /// A piece with the same id is replaced.
    /// </summary>
    public void AddEquip(Equip.EquipInfo equip)
    {
        equips.RemoveAll(e => e.id == equip.id);
        equips.Add(equip);
    }

    public void RemoveEquips(IEnumerable<long> ids)
    {
        foreach (long id in ids)
        {
            equips.RemoveAll(e => e.id == id);
            wornIds.Remove(id);
        }
    }

    /// <summary>
    /// Marks the piece as worn by a role, which takes it out of the bag.
    /// </summary>
    public void swapEquip(long equipId)
    {
        wornIds.Add(equipId);
    }

    /// <summary>
    /// Bag pieces of the part and profession (-1 or 0: any), highest quality first.
    /// </summary>
    public List<Equip.EquipInfo> getEquipByPartAndProfToQuality(int part, int prof, SortType sort)
    {
        DataManager data = DataManager.Instance;
        return equips
            .Where(e =>
            {
                if (wornIds.Contains(e.id))
                {
                    return false;
                }
                equipData ed = data.GetData<equipData>(e.equipId);
                return ed != null && (part <= 0 || ed.part == part) && (prof <= 0 || ed.prof == 0 || ed.prof == prof);
            })
            .OrderByDescending(e => data.GetData<equipData>(e.equipId).quality)
            .ToList();
    }

    /// <summary>
    /// Which godly attribute slot the piece holds: 1, 2, or 0 for none.
    /// </summary>
    public static int GetGodlyId(Equip.EquipInfo equip)
    {
        if (equip.godlyAttrId > 0)
        {
            return 1;
        }
        return equip.godlyAttrId2 > 0 ? 2 : 0;
    }
}
