/*
 * Exercises equipment cost formulas, number formatting, BaseData readers, item string parsing,
 * MD5, and the role, equipment, skill and table models. Equip and Role build inputs holding only
 * the fields a rule reads. Row exposes BaseData's readers on a one-column row named "v".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Equip;
using Player;
using Xunit;

// Rules that need no server; expected values worked out by hand from the formulas and data rows.
public class RulesTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one and model
    /// state doesn't carry over between tests.
    /// </summary>
    public RulesTests()
    {
        TestGame.Reset();
    }

    public class Row : BaseData
    {
        public Row() { }
        public Row(string v) { initData(new Dictionary<string, string> { { "v", v } }); }
        /// <summary>
        /// The object cast makes object the type of the switch, so each value stays boxed as its
        /// own int, byte, short, long, bool or float, which the object equality checks need.
        /// </summary>
        public object Read(char kind, string n)
        {
            return kind switch { 'i' => ReadInt(n), 'b' => ReadByte(n), 's' => ReadShort(n), 'l' => ReadLong(n), 'o' => ReadBool(n), 'f' => (object)ReadFloat(n), _ => ReadString(n) };
        }
    }

    /// <summary>
    /// id and equipId get the same value. g, star and exp fill the first godly slot; g2, star2 and
    /// exp2 fill the second.
    /// </summary>
    static EquipInfo Equip(int equipId, int strength = 0, int g = 0, int g2 = 0, int star = 0, int exp = 0, int star2 = 0, int exp2 = 0)
    {
        return new EquipInfo { id = equipId, equipId = equipId, strength = strength, godlyAttrId = g, godlyAttrId2 = g2, starLevel = star, starExp = exp, starLevel2 = star2, starExp2 = exp2 };
    }

    /// <summary>
    /// Worked from the ratio comment: 4.05, 24.75 and 1.32 come out as 4, 24 and 1, so the count
    /// drops the fraction.
    /// </summary>
    [Fact]
    public void StrengthItemCount()
    {
        // Ratios of strength + 1, quality, level, part: 1.5 * 1.2 * 1.5 * 1.5; 5.5 * 1.5 * 3 * 1; 1 * 1 * 1.1 * 1.2; none.
        Assert.Equal(new[] { 4, 24, 1, 0 }, new[] { Equip(3, 1), Equip(7, 9), Equip(1), Equip(9, 20) }.Select(FormulaUtil.getStrengthItemCount));
    }

    [Fact]
    public void CompoundExtendAndSwallowGold()
    {
        // Level + part ratio: equip 8: 20 + 3, equip 5: 10 + 2, equip 7: 20 + 1, equip 1: 1 + 2.
        Assert.Equal(100 * 5 * 23 * 23, FormulaUtil.GetCompoundCoin(Equip(8, g: 1001), Equip(5, exp2: 4)));
        Assert.Equal(100 * 3 * 12 * 12, FormulaUtil.GetCompoundCoin(Equip(8, g2: 2001, exp2: 2), Equip(5)));
        // Without a godly attribute on the first equip the cost is 0, even though the second has
        // slot exp.
        Assert.Equal(0, FormulaUtil.GetCompoundCoin(Equip(8), Equip(5, exp2: 4)));
        // A slot: (21^2 - 12^2) * 120 * (exp of stars below + starExp + 1) + 10000; a lower target: 10000.
        EquipInfo own = Equip(5, g: 1, star: 3, exp: 2, g2: 1, star2: 2);
        // 297 is 21^2 - 12^2 = 441 - 144.
        Assert.Equal(297L * 120 * (10 + 20 + 2 + 1) + 10000 + 297 * 120 * (15 + 0 + 1) + 10000, FormulaUtil.GetExtendsGlod(own, Equip(7)));
        // 20000 is the flat 10000 for each of own's two slots.
        Assert.Equal(20000L, FormulaUtil.GetExtendsGlod(own, Equip(1)));
        List<EquipInfo> fed = new List<EquipInfo> { Equip(2, g: 1, star: 3, exp: 5), Equip(3, star: 1, g2: 1, star2: 2, exp2: 3) };
        // 529 is 23^2 from equip 8. The second fed piece has star 1 in its first slot but no godly
        // id there, so only its second slot adds a term. The last case, 2645052900, passes
        // int.MaxValue, so the result is a long.
        Assert.Equal(100L * (10 + 20 + 5 + 1) * 529 + 100L * (15 + 3 + 1) * 529, FormulaUtil.GetSwallowGlod(Equip(8), fed));
        // Past the int range: 100 * 50001 * 529 is about 2.6e9.
        Assert.Equal(100L * 50001 * 529, FormulaUtil.GetSwallowGlod(Equip(8), new List<EquipInfo> { Equip(2, g: 1, star: 1, exp: 50000) }));
    }

    [Fact]
    public void GodlyAttrByPart()
    {
        Assert.Equal(new[] { 1009, 1003, 1010, 2001, 2103, 2007 }, new[] { 1, 10, 8, 1, 7, 8 }.Zip(new[] { 1, 3, 1, 2, 2, 2 }, FormulaUtil.GetGodlyAttrIdByPart));
    }

    [Fact]
    public void FormatNumberAndMax()
    {
        // 25999 gives "2W", so the remainder is dropped; -20000 is printed in full rather than
        // shortened.
        Assert.Equal(new[] { "9999", "1W", "2W", "-20000" }, new[] { 9999, 10000, 25999, -20000 }.Select(FormulaUtil.FormatNumber));
        Assert.Equal(7.5, FormulaUtil.Max(3, 7.5, -1));
        // With only negative inputs Max returns 0, not the largest input.
        Assert.Equal(0, FormulaUtil.Max(-5, -2));
    }

    /// <summary>
    /// "x" read as an int gives 0, while the next test shows the same text read as a byte throws.
    /// "true" reads as false, unlike "1".
    /// </summary>
    [Theory]
    [InlineData("x", 'i', 0)]
    [InlineData("7", 'b', (byte)7)]
    [InlineData("-3", 's', (short)-3)]
    [InlineData("9000000000", 'l', 9000000000L)]
    [InlineData("1", 'o', true)]
    [InlineData("true", 'o', false)]
    [InlineData("1.5", 'f', 1.5f)]
    public void BaseDataReaders(string value, char kind, object expected)
    {
        Assert.Equal(expected, new Row(value).Read(kind, "v"));
    }

    [Fact]
    public void BaseDataMissingColumnsAndBadNumbers()
    {
        // Column "w" is absent, so every kind gives its default; 't' falls through to the string
        // reader and gives "".
        Assert.Equal(new object[] { 0, (byte)0, (short)0, 0L, false, 0f, "" }, "ibsloft".Select(k => new Row("x").Read(k, "w")));
        Assert.Throws<FormatException>(() => new Row("x").Read('b', "v"));
        Assert.All("slf", k => Assert.Throws<FormatException>(() => new Row("").Read(k, "v")));
    }

    [Fact]
    public void GetMultiItems()
    {
        // Empty pieces, the lone "5" and the three-part "6_7_8" are skipped, so only the two-part
        // pieces become entries.
        Assert.Equal(new Dictionary<int, int> { { 1, 2 }, { 3, 4 } }, BaseModel.getMultiItems("1_2||3_4|5|6_7_8"));
        Assert.All(new[] { null, "" }, s => Assert.Empty(BaseModel.getMultiItems(s)));
        Assert.Throws<ArgumentException>(() => BaseModel.getMultiItems("1_2|1_3"));
        Assert.Throws<FormatException>(() => BaseModel.getMultiItems("a_1"));
    }

    [Fact]
    public void Md5()
    {
        Assert.Equal(new[] { "d41d8cd98f00b204e9800998ecf8427e", "900150983cd24fb0d6963f7d28e17f72", "7eca689f0d3389d9dea66ae112e5cfd7" },
            new[] { "", "abc", "你好" }.Select(MD5.create));
    }

    // Level roleId * 10, prof roleId; the second piece sits on part 11.
    static RoleInfo Role(int roleId, int type, string name, params long[] equips)
    {
        RoleInfo role = new RoleInfo { roleId = roleId, type = type, name = name, level = roleId * 10, prof = roleId };
        role.equips.AddRange(equips.Select((id, i) => new RoleEquip { part = i == 1 ? 11 : 1, equipId = id }));
        return role;
    }

    [Fact]
    public void RoleModelMergesByRoleIdKeepsTheLastMainRoleAndNamesProfessions()
    {
        RoleModel model = ModelManager.Instance.GetModel<RoleModel>();
        Assert.Equal(new object[] { "", 0 }, new object[] { model.getMainRoleName(), model.GetMainRoleLevel() });
        model.RoleInfos = new List<RoleInfo> { Role(1, 1, "甲"), Role(2, 2, "乙") };
        // The second assignment merges by roleId. Role 1 is renamed and now follows role 2, role 3
        // is added, and the later type 1 role becomes the main one.
        model.RoleInfos = new List<RoleInfo> { Role(1, 1, "丙"), Role(3, 1, "丁") };
        Assert.Equal(new[] { "乙", "丙", "丁" }, model.RoleInfos.Select(r => r.name));
        Assert.Equal(new object[] { "丁", 30, 3 }, new object[] { model.getMainRoleName(), model.GetMainRoleLevel(), model.GetMainRoleProf() });
        // An id with a suffix after "_" still resolves to a profession, and an unknown id gives an
        // empty name.
        Assert.Equal(new[] { "法师", "弓手", "" }, new[] { "2", "3_x", "7" }.Select(model.getNameByProfessionId));
    }

    [Fact]
    public void EquipOwnerAndWornPiecesLeaveTheBag()
    {
        EquipModel equips = ModelManager.Instance.GetModel<EquipModel>();
        equips.SetEquips(new List<EquipInfo> { Equip(1), Equip(2), Equip(3), Equip(4) });
        RoleModel model = ModelManager.Instance.GetModel<RoleModel>();
        model.RoleInfos = new List<RoleInfo> { Role(1, 1, "甲", 1, 2), Role(2, 2, "乙", 3) };
        Assert.Equal("甲", model.getEquipOwner(1).name);
        Assert.Equal("乙", model.getEquipOwner(3).name);
        // Equip 2 sits on part 11 of role 甲, which doesn't count as worn, so it has no owner and
        // stays in the bag list below.
        Assert.Null(model.getEquipOwner(2));
        // Quality 2 before quality 1; part 11 is not worn.
        Assert.Equal(new long[] { 4, 2 }, equips.getEquipByPartAndProfToQuality(-1, 0, EquipModel.SortType.DESC).Select(e => e.id));
    }

    [Fact]
    public void SkillModelLookups()
    {
        SkillModel model = ModelManager.Instance.GetModel<SkillModel>();
        model.addSkill(new Skill.SkillInfo { id = 1, roleId = 10 });
        model.addSkill(new Skill.SkillInfo { id = 2, roleId = 20, itemId = 102 });
        model.addSkill(new Skill.SkillInfo { id = 3, roleId = 10 });
        Assert.Equal(new[] { 1, 3 }, model.getSkilsByRoleId(10).Select(s => s.id));
        Assert.Equal(102, model.getSkillById(2).itemId);
        Assert.Null(model.getSkillById(9));
        model.updataRoleSkill("r10", new List<int> { 1, 3 });
        // The second update replaces the role's list rather than adding to it.
        model.updataRoleSkill("r10", new List<int> { 3 });
        Assert.Equal(new[] { 3 }, model.getSkillsByRoleId("r10"));
        Assert.Null(model.getSkillsByRoleId("r20"));
    }

    [Fact]
    public void DataManagerLoadsTablesOnceAndParsesLanSymbols()
    {
        DataManager data = DataManager.Instance;
        Assert.Same(data.GetAllData<roleData>(), data.GetAllData<roleData>());
        Assert.Equal(6, data.GetAllData<roleData>().Count);
        Assert.Null(data.GetData<roleData>(7));
        Assert.Equal(1.2f, data.GetData<equipStrengthRatioData>(2002).ratio);
        Assert.Equal("skill/s203.png", data.GetData<skillData>(203).icon);
        Assert.Empty(data.GetAllData<Row>());
        Assert.Equal("60", data.getVar("MaxRoleLevel"));
        // An unknown error code gives a fallback text that includes the code, and an unknown @
        // symbol comes back unchanged.
        Assert.Equal(new[] { "签名错误", "未知错误（9999）" }, new[] { 1001, 9999 }.Select(data.getErrorCode));
        Assert.Equal(new[] { "￥", "月卡", "@Nope" }, new[] { "@RMB", "@MonthCard", "@Nope" }.Select(data.parseLanSymbol));
    }
}
