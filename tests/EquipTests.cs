/*
 * Drives the equipment and smelting flow of a TestGame from end to end. Most tests enter the main
 * page, open the smelt view, auto-choose pieces and confirm, then read the forge panel's labels
 * and the models kept by ModelManager. Bag and Smelt fetch the live models on every access, so
 * each read sees the state after the latest reply. Replies are not awaited directly: the tests
 * poll with game.Until or step game.Frames before asserting. Loading tells whether the equip
 * loading marker is still up.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipTests
{
    /// <summary>
    /// The forge panel's root is named after its prefab, and Instantiate appends (Clone), so Find
    /// has to look for this full name.
    /// </summary>
    const string Forge = "EquipBuildingUIContent(Clone)";

    /// <summary>
    /// This goes through ModelManager on each access instead of holding the model in a field.
    /// </summary>
    static EquipModel Bag { get { return ModelManager.Instance.GetModel<EquipModel>(); } }

    static int Smelt { get { return ModelManager.Instance.GetModel<PlayerBasicInfoModel>().getSmeltValue(); } }

    /// <summary>
    /// The tests read this marker as two signals: on means a request was sent, and off means its
    /// answer arrived.
    /// </summary>
    static bool Loading()
    {
        return LoadingMCManager.Instance.IsLoading(EquipOprCommand.EQUIP_LOADINGNAME);
    }

    /// <summary>Opens the SmeltView from the main page and auto-chooses.</summary>
    static AutoChoose Choose(MainPage page)
    {
        // Opening the smelt view creates an AutoChoose clone, which is looked up by that clone
        // name. Its auto-choose click fills the static AutoChoose.choosedEquip list that the smelt
        // tests read.
        page.OnClickBySmelt();
        AutoChoose choose = TestGame.Find("AutoChoose(Clone)").GetComponent<AutoChoose>();
        choose.onAutoChooseClick();
        return choose;
    }

    [Fact]
    public void LoginFillsBagAndLeavesWornPiecesOut()
    {
        using (TestGame game = new TestGame())
        {
            game.EnterMainPage();
            // Single throws unless the main role wears exactly one piece, so this line also checks
            // that count.
            long worn = ModelManager.Instance.GetModel<RoleModel>().mainRole.equips.Single().equipId;
            // This is the bag list sorted DESC by quality. The asserts below expect it to hold
            // every piece except the worn one.
            List<Equip.EquipInfo> bag = Bag.getEquipByPartAndProfToQuality(-1, 0, EquipModel.SortType.DESC);
            List<int> qualities = bag.Select(e => DataManager.Instance.GetData<equipData>(e.equipId).quality).ToList();
            // The model holds twelve pieces and the list shows eleven; the one missing is the worn
            // piece, as the next assert checks.
            Assert.Equal(12, Bag.equips.Count);
            Assert.Equal(11, bag.Count);
            Assert.DoesNotContain(bag, e => e.id == worn);
            // Comparing the list with its own descending reorder passes only if quality never
            // rises along it. For example, 5,5,3 passes and 3,5 fails.
            Assert.Equal(qualities.OrderByDescending(q => q), qualities);
        }
    }

    /// <summary>
    /// Levels 29 and 30 expect different confirm texts, so the message is expected to change across
    /// that level.
    /// </summary>
    [Theory]
    [InlineData(29, "@SmeltConfirm_LvMsg")]
    [InlineData(30, "@SmeltConfirm_Msg")]
    public void SmeltKeepsSixAsksFirstAndOpensForge(int level, string key)
    {
        using (TestGame game = new TestGame(level))
        {
            MainPage page = game.EnterMainPage();
            int selected = 0;
            // This counts SMELT_SELECTED_EQUIPS dispatches, and the auto choice must raise it
            // exactly once.
            ModelManager.Instance.AddModelListenner(EquipOprCommand.SMELT_SELECTED_EQUIPS, e => selected++);
            AutoChoose choose = Choose(page);
            // The ids are copied out before smelting, because onSmeltClick clears choosedEquip, as
            // asserted below.
            List<long> ids = AutoChoose.choosedEquip.Select(e => e.id).ToList();
            Assert.Equal(6, ids.Count);
            Assert.Equal(1, selected);
            choose.onSmeltClick();
            Assert.Null(AutoChoose.choosedEquip);
            Assert.Equal(DataManager.Instance.parseLanSymbol(key), TestGame.Text("ConfirmPanel(Clone)/Content"));
            // Twenty frames pass with the confirm panel still open, and the forge must not appear
            // before OK is clicked.
            game.Frames(20);
            Assert.Null(TestGame.Find(Forge));
            Engine.Click(TestGame.Find("ConfirmPanel(Clone)/OKButton"));
            game.Until(() => TestGame.Find(Forge) != null, "the forge");
            // The smelt value in the model and the tail of the forge label must both read 600.
            Assert.Equal(600, Smelt);
            Assert.EndsWith("当前拥有：600", TestGame.Text(Forge + "/smeltValue"));
            // Smelted pieces must leave the bag model.
            Assert.DoesNotContain(Bag.equips, e => ids.Contains(e.id));

            // Nothing chosen sends nothing; the five low pieces left go at once.
            TestGame.Find(Forge).GetComponent<EquipBuildingUIContent>().ClosePop();
            // choosedEquip is null at this point, which is why no forge shows after the frames.
            choose.onSmeltClick();
            game.Frames(20);
            Assert.Null(TestGame.Find(Forge));
            // A fresh auto choice picks the remaining low pieces, and this time no ConfirmPanel
            // may appear.
            Choose(page).onSmeltClick();
            Assert.Null(TestGame.Find("ConfirmPanel(Clone)"));
            game.Until(() => TestGame.Find(Forge) != null, "the forge again");
            // The smelt value goes from 600 to 1100, so these five pieces add 500.
            Assert.Equal(1100, Smelt);
        }
    }

    /// <summary>
    /// Each row pushes an owned smelt value and an offer, then checks the coloured label. It is
    /// green [00ff00] when owned reaches the need (300 of 300) and red [ff0000] when it falls short
    /// by even one (299 of 300). A godly attribute raises the need for equip 1 from 300 to 5000.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 300, "[00ff00]需要熔炼值：300  当前拥有：300")]
    [InlineData(1, 0, 299, "[ff0000]需要熔炼值：300  当前拥有：299")]
    [InlineData(12, 0, 800, "[00ff00]需要熔炼值：800  当前拥有：800")]
    [InlineData(1, 1, 4999, "[ff0000]需要熔炼值：5000  当前拥有：4999")]
    public void ForgeShowsNeedAgainstOwned(int equipId, int godly, int owned, string text)
    {
        using (new TestGame())
        {
            // Server messages are pushed straight in, without entering the main page. The asserts
            // follow without waiting, so the 5020 push must bring up the forge at once.
            TestGame.Push((int)HP.code.PLAYER_ATTR_SYNC_S, new Player.HPPlayerAttr { smeltValue = owned });
            TestGame.Push(5020, new EquipOpr.HPEquipSmeltInfoRet { equipInfo = new Equip.EquipInfo { id = 1, equipId = equipId, godlyAttrId = godly }, freeRefreshTimes = 2 });
            Assert.Equal(text, TestGame.Text(Forge + "/smeltValue"));
            // freeRefreshTimes 2 shows as the refrashTime label.
            Assert.Equal("2", TestGame.Text(Forge + "/refrashTime"));
            Assert.Equal(DataManager.Instance.GetData<equipData>(equipId).name, TestGame.Text(Forge + "/Name"));
        }
    }

    [Fact]
    public void ForgeRefreshesFreeThenPaidAndCreates()
    {
        using (TestGame game = new TestGame())
        {
            Choose(game.EnterMainPage()).onSmeltClick();
            Engine.Click(TestGame.Find("ConfirmPanel(Clone)/OKButton"));
            game.Until(() => TestGame.Find(Forge) != null, "the forge");
            EquipBuildingUIContent forge = TestGame.Find(Forge).GetComponent<EquipBuildingUIContent>();
            // A free refresh shows no confirm panel. Once its loading ends, the free count is one
            // lower: the label reads 2, then 1, then 0.
            for (int free = 2; free >= 0; free--)
            {
                forge.RefrashBuildingInfo();
                Assert.Null(TestGame.Find("ConfirmPanel(Clone)"));
                game.Until(() => !Loading(), "a free refresh");
                Assert.Equal(free.ToString(), TestGame.Text(Forge + "/refrashTime"));
            }
            // Paid refreshes until the offer is affordable (a godly one needs 5000).
            int gold = 100;
            // gold starts at the 100 diamonds shown after login and drops by the 20 that the
            // confirm text names for each paid round.
            do
            {
                forge.RefrashBuildingInfo();
                // A paid refresh asks first, so nothing is loading until OK is clicked.
                Assert.False(Loading());
                Assert.Equal("免费次数已用完，是否花费20元宝刷新？", TestGame.Text("ConfirmPanel(Clone)/Content"));
                Engine.Click(TestGame.Find("ConfirmPanel(Clone)/OKButton"));
                gold -= 20;
                // Waiting on the diamond label as well makes sure the charge was applied before
                // the next round compares it with gold.
                game.Until(() => !Loading() && TestGame.Text("MainPage(Clone)/dimondLabel") == gold.ToString(), "a paid refresh");
            }
            while (TestGame.Text(Forge + "/smeltValue").StartsWith("[ff0000]"));

            // Creating raises the equip loading marker at once, and it ends with the forge closed.
            forge.StartBuildingEquip();
            Assert.True(Loading());
            game.Until(() => TestGame.Find(Forge) == null, "the creation");
            Assert.False(Loading());
            // The bag holds seven pieces: twelve at login, minus six smelted, plus the one
            // created.
            Assert.Equal(7, Bag.equips.Count);
            // Creation spends smelt value, so the value drops below the 600 gained earlier.
            Assert.True(Smelt < 600);
        }
    }
}
