/*
 * Checks the skill screen and its change popup in a TestGame on the main page, and how the skill
 * model takes pushed skill messages. Open builds the screen the way its host does. Item, Label and
 * Sprite read rows of a skill grid by their index names, and PopGrid reaches the popup's grid.
 * Tests built with TestGame(15) expect a level 15 role in their texts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SkillTests
{
    // The skill screen as the host opens it, then its show.
    static SkillUIContent Open()
    {
        GameObject screen = AssetManager.GetInstances().GetGameObject("Prefabs/SkillUIContent", true);
        screen.transform.parent = GameObject.Find("/UI Root/Manager").transform;
        screen.GetComponent<SkillUIContent>().show();
        return screen.GetComponent<SkillUIContent>();
    }

    static string Label(GameObject grid, string path)
    {
        return grid.transform.Find(path).GetComponent<UILabel>().text;
    }

    static string Sprite(GameObject grid, string path)
    {
        return grid.transform.Find(path).GetComponent<UISprite>().spriteName;
    }

    static GameObject PopGrid()
    {
        // Only usable while the change popup exists.
        return TestGame.Find(Pop).GetComponent<ChangeSkillUIContent>().skillGrid;
    }

    const string Pop = "ChangeSkillUIContent(Clone)";

    static SkillItem Item(GameObject grid, int i)
    {
        return grid.transform.Find(i.ToString()).GetComponent<SkillItem>();
    }

    [Fact]
    public void LoginSyncsSkillsAndSlotLists()
    {
        using (TestGame game = new TestGame(15))
        {
            game.EnterMainPage();
            int roleId = ModelManager.Instance.GetModel<RoleModel>().mainRole.roleId;
            SkillModel model = ModelManager.Instance.GetModel<SkillModel>();
            // Skills come back in item id order, 201 to 206.
            Assert.Equal(new[] { 201, 202, 203, 204, 205, 206 }, model.getSkilsByRoleId(roleId).ConvertAll(s => s.itemId));
            // The "s3" + roleId list holds two entries, both 0.
            Assert.Equal(new[] { 0, 0 }, model.getSkillsByRoleId("s3" + roleId));
        }
    }

    /// <summary>
    /// Each opcode is paired with the loading name its notification is expected to end.
    /// </summary>
    [Theory]
    [InlineData((int)HP.code.SKILL_INFO_SYNC_S, "SkillCommand")]
    [InlineData((int)HP.code.SKILL_SLOT_SYNC_S, "SkillSyncCommand")]
    [InlineData((int)HP.code.REGISTER_CYCLE_S, "SkillCommand")]
    public void LoadingsEndWhetherOrNotTheBodyDecodes(int opcode, string loading)
    {
        // No game is built here, so Reset alone sets up the state that the notifications run on.
        TestGame.Reset();
        // An empty body and a single 0xff byte; the loading has to end whether or not the body
        // decodes.
        foreach (byte[] body in new[] { new byte[0], new byte[] { 0xff } })
        {
            LoadingMCManager.Instance.StartLoading(loading);
            ApplicationFacade.GetInstance().SendNotification(opcode.ToString(), new Packet(opcode, body));
            Assert.False(LoadingMCManager.Instance.IsLoading(loading));
        }
    }

    [Fact]
    public void ScreenTabsRowsAndClosedSlots()
    {
        using (TestGame game = new TestGame(15))
        {
            game.EnterMainPage();
            SkillUIContent ui = Open();
            // btn_105 marks the selected tab: index 1 here, and index 2 after onDefBtnClick.
            Assert.Equal(new[] { "btn_106", "btn_105", "btn_106" }, Array.ConvertAll(ui.btnMenuS, s => s.spriteName));
            Assert.Equal("行动技能：辅助行动，增益己方或控制敌人。", TestGame.Text("SkillUIContent(Clone)/down/SkillDesc"));
            // Slot 1 reports a newly opened space, and slot 2 opens at level 25.
            Assert.Equal("已开启新技能空间", Label(ui.skillGrid, "1/LockDesc"));
            Assert.Equal("25级\n开放", Label(ui.skillGrid, "2/LockDesc"));
            ui.onDefBtnClick();
            Assert.Equal(new[] { "btn_106", "btn_106", "btn_105" }, Array.ConvertAll(ui.btnMenuB, b => b.normalSprite));
            Assert.Equal("防守技能：受到攻击时触发，减免伤害。", TestGame.Text("SkillUIContent(Clone)/down/SkillDesc"));
            ui.onSkillSpecialBtnClick();
            Assert.Equal("功能暂未开放，敬请期待！", TestGame.Text("Notice"));
            Item(ui.skillGrid, 0).onAddBtnClick();
            // The add button on slot 0 opens the change popup, whose text states level 15 and a
            // cap of two skills.
            Assert.Equal("当前等级15级，可携带2个技能", TestGame.Text(Pop + "/Container/Desc"));
        }
    }

    [Fact]
    public void AtLevelOneAllSlotsAreClosedAndChangeIsRefused()
    {
        using (TestGame game = new TestGame())
        {
            game.EnterMainPage();
            SkillUIContent ui = Open();
            Assert.Equal("5级\n开放", Label(ui.skillGrid, "0/LockDesc"));
            Item(ui.skillGrid, 0).onAddBtnClick();
            ui.onChangeSkillBtnClick();
            // Two frames pass so that a popup opened by either click would exist before its
            // absence is checked.
            game.Frames(2);
            Assert.Null(TestGame.Find(Pop));
            Assert.Equal("5级开启更换技能！", TestGame.Text("Notice"));
        }
    }

    [Fact]
    public void ChangePopupTicksUpToTheCapSavesAndMovesUp()
    {
        using (TestGame game = new TestGame(15))
        {
            game.EnterMainPage();
            SkillUIContent ui = Open();
            ui.onChangeSkillBtnClick();
            GameObject grid = PopGrid();
            // Six skills are listed. Row 4 stays locked until level 20, shown in red in place of
            // its cost.
            Assert.Equal(new[] { "火球术", "冰霜新星", "闪电链", "传送", "魔法盾", "法力汲取" }, Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5 }, i => Label(grid, i + "/Unlock/txt/name")));
            Assert.Equal("[ff0000]20级开放", Label(grid, "4/Unlock/txt/costMp"));
            // Ticking rows 0 to 2 leaves row 2 unticked, because the cap of two is already
            // reached.
            for (int i = 0; i < 3; i++) Item(grid, i).onChangeSelect();
            Assert.Equal(new[] { true, true, false }, Array.ConvertAll(new[] { 0, 1, 2 }, i => Item(grid, i).changeToggle));
            // Row 1 is already ticked: the first tap here unticks it and the second ticks it
            // again.
            Item(grid, 1).onChangeSelect();
            Item(grid, 1).onChangeSelect();
            Assert.True(Item(grid, 1).changeToggle);
            TestGame.Find(Pop).GetComponent<ChangeSkillUIContent>().onSaveBtnClick();
            Assert.True(LoadingMCManager.Instance.IsLoading(SkillSyncCommand.LOADING_NAME));
            // Saving starts the sync loading. Once the reply arrives, screen row 1 shows the
            // second chosen skill and the popup is gone.
            game.Until(() => Label(ui.skillGrid, "1/Unlock/txt/name") == "冰霜新星", "the carried skills");
            Assert.Null(TestGame.Find(Pop));
            Assert.Equal("[00d7ff]消耗MP10", Label(ui.skillGrid, "0/Unlock/txt/costMp"));
            GameObject rows = ui.skillGrid;
            Assert.Equal(new[] { "s201", "btn_118", "btn_117" }, new[] { Sprite(rows, "0/Unlock/skill_pic/SkilIcon"), Sprite(rows, "0/Unlock/MoveUpBtn"), Sprite(rows, "1/Unlock/MoveUpBtn") });
            // The end order shows a single swap, with 冰霜新星 first and 火球术 second.
            Item(ui.skillGrid, 0).onMoveUpClick();
            Item(ui.skillGrid, 1).onMoveUpClick();
            game.Until(() => Label(ui.skillGrid, "0/Unlock/txt/name") == "冰霜新星", "the move up");
            Assert.Equal("火球术", Label(ui.skillGrid, "1/Unlock/txt/name"));
        }
    }

    [Fact]
    public void SlotSyncReplacesEveryListAndRedraws()
    {
        using (TestGame game = new TestGame(15))
        {
            game.EnterMainPage();
            SkillUIContent ui = Open();
            Skill.HPSkillInfo info = new Skill.HPSkillInfo();
            info.roleId = ModelManager.Instance.GetModel<RoleModel>().mainRole.roleId;
            info.skillId1.Add(0);
            // A slot list holding only 0 replaces the old one, and the open screen shows slot 0's
            // lock text again without being reopened.
            TestGame.Push((int)HP.code.SKILL_SLOT_SYNC_S, info);
            Assert.Equal("5级\n开放", Label(ui.skillGrid, "0/LockDesc"));
        }
    }

    [Fact]
    public void MercenaryUsesSlotListOneAndItsStarLevel()
    {
        using (TestGame game = new TestGame(15))
        {
            game.EnterMainPage();
            Player.RoleInfo merc = new Player.RoleInfo { roleId = 900, prof = 1, type = 2, starLevel = 3 };
            Skill.HPSkillInfoSync sync = new Skill.HPSkillInfoSync();
            for (int i = 0; i < 6; i++) sync.skillInfos.Add(new Skill.SkillInfo { id = 901 + i, itemId = 101 + i, roleId = 900 });
            TestGame.Push((int)HP.code.SKILL_INFO_SYNC_S, sync);
            Skill.HPSkillInfo slots = new Skill.HPSkillInfo { roleId = 900 };
            slots.skillId1.Add(901);
            // Slot list one of role 900 holds 901, so that skill comes up ticked in the popup.
            TestGame.Push((int)HP.code.SKILL_SLOT_SYNC_S, slots);
            Params p = new Params();
            // The popup is opened directly with these parameters, including the role whose star
            // level the text reports.
            p.Set("skillnum", 2); p.Set("skiltype", 2); p.Set("hasopennum", 1); p.Set("ROLEINFO", merc);
            UIManager.Instance.PopUI(AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ChangeSkill]), p);
            Assert.Equal("佣兵当前3星，可携带2个技能", TestGame.Text(Pop + "/Container/Desc"));
            Assert.True(Item(PopGrid(), 0).changeToggle);
            Assert.Equal("[ff0000]5级开放", Label(PopGrid(), "1/Unlock/txt/costMp"));
        }
    }
}
