/*
 * xUnit tests drive the reward, resource, reserve and SDK classes through the engine objects.
 * Mostly they check the page data that UIMgr keeps for an open page. All tests share process-wide
 * state: UIMgr, EventMgr, GuideMgr and AndroidJavaObject.Calls. So the assembly turns off parallel
 * runs, and tests reset what they read: they close a page, clear the call log or restore
 * IsGuideing.
 */
using System.Collections.Generic;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Closes the reward page first, so a page left open by another test cannot pass for one opened
    /// by show. Returns null when show opens nothing, or else the data handed to UIMgr.Open.
    /// </summary>
    private static RewardUIData OpenedReward(System.Action show)
    {
        UIMgr.Instance.Close(EUIPage.UI_Reward);
        show();
        return UIMgr.Instance.GetPage(EUIPage.UI_Reward) == null ? null : (RewardUIData)UIMgr.Instance.PageData[EUIPage.UI_Reward];
    }

    [Fact]
    public void PlayerLevelUpShowsOneWordItemPerTip()
    {
        // Level 2 must open a player-level popup (rType 3) with the level as its value and one
        // Word item per tip, with text and icon paired in table order.
        RewardUIData data = OpenedReward(() => new RewardMgr().UserLevelUpView(2));
        Assert.Equal(3, data.rType);
        Assert.Equal(2, data.rOprValue);
        Assert.All(data.rItemList, item => Assert.Equal(RewardItemType.Word, item.rItemType));
        Assert.Equal(new[] { "New buildings unlocked", "More troops can march" }, data.rItemList.Select(item => item.rWordValue));
        Assert.Equal(new[] { "icon_build", "icon_troop" }, data.rItemList.Select(item => item.iconName));
        // Level 3 opens no popup at all, so OpenedReward gives null.
        Assert.Null(OpenedReward(() => new RewardMgr().UserLevelUpView(3)));
    }

    [Fact]
    public void CityLevelUpShowsTheLevelsThreeAttributes()
    {
        // City level 2 gives rType 2 with three CityAttr items, in the order culture, army scale
        // and hire scale, counting 250, 4000 and 800.
        RewardUIData data = OpenedReward(() => new RewardMgr().CityLevelUpView(2));
        Assert.Equal(2, data.rType);
        Assert.All(data.rItemList, item => Assert.True(item.IsItem && item.rItemType == RewardItemType.CityAttr));
        Assert.Equal(new[] { 250, 4000, 800 }, data.rItemList.Select(item => item.rItemCount));
        Assert.Equal(new[] { "icon_culture", "icon_army_scale", "icon_hire_scale" }, data.rItemList.Select(item => item.iconName));
        Assert.Equal(new[] { "Culture", "Army Scale", "Hire Scale" }, data.rItemList.Select(item => item.rWordValue));
        Assert.Equal("Hire scale caps the reserve a city can call up", data.rItemList[2].des);
    }

    [Fact]
    public void ServerRewardsOpenThePopupOrFloatOverTheBuilding()
    {
        // Two server rewards: type 1, id 7, worth 500, and type 2, id 8, worth 30.
        List<reward_info> rewards = new List<reward_info> { new reward_info { reward_type = 1, reward_id = 7, reward_value = 500 }, new reward_info { reward_type = 2, reward_id = 8, reward_value = 30 } };
        // Kind 1 opens the popup, keeping the rewards' order and copying each id and value into an
        // item.
        RewardUIData data = OpenedReward(() => new RewardMgr().HandleRewardMsg(1, 9, rewards));
        Assert.Equal(new[] { 500, 30 }, data.rItemList.Select(item => item.rItemCount));
        Assert.Equal(new[] { 7, 8 }, data.rItemList.Select(item => item.rItemID));

        // A city whose one building is named 3001. CitySceneMgr's Awake runs inside AddComponent,
        // so its Instance is set before any reward is handled.
        GameObject city = new GameObject("City");
        city.AddComponent<CitySceneMgr>();
        GameObject building = new GameObject("3001");
        building.transform.SetParent(city.transform);
        List<List<UIFxInfo>> floated = new List<List<UIFxInfo>>();
        // floated collects every UI_MainCity_ADD_UIFX payload; the listener stays on the shared
        // EventMgr for the rest of the run.
        EventMgr.Instance.AddEventListener<List<UIFxInfo>>(EMSG.UI_MainCity_ADD_UIFX, evt => floated.Add(evt.data));

        // Kind 2 must leave no level-up effect under the building, while kind 3 below adds one.
        new RewardMgr().HandleRewardMsg(2, 3001, rewards);
        Assert.Null(building.transform.FindChild("BuildLvUpEffect"));
        new RewardMgr().HandleRewardMsg(3, 3001, rewards);
        Assert.NotNull(building.transform.FindChild("BuildLvUpEffect"));
        new RewardMgr().HandleRewardMsg(3, 4040, rewards);
        // Across the three calls exactly two float payloads arrive. The second has one effect per
        // reward, each on building 3001, with values 500 and 30.
        Assert.Equal(2, floated.Count);
        Assert.All(floated[1], fx => Assert.Same(building, fx.obj));
        Assert.Equal(new[] { 500, 30 }, floated[1].Select(fx => fx.value));
    }

    [Fact]
    public void RewardsWhileThePopupIsOpenAreAppendedUnlessAGuideRuns()
    {
        List<RewardUIData> appended = new List<RewardUIData>();
        EventMgr.Instance.AddEventListener<RewardUIData>(EMSG.UI_Reward_Append_Reward, evt => appended.Add(evt.data));
        RewardUIData first = new RewardUIData(1);
        RewardUIData second = new RewardUIData(1);
        UIMgr.Instance.Close(EUIPage.UI_Reward);
        // With the page closed, the first reward opens the popup. The second arrives while it is
        // open and must be dispatched as an append instead of replacing the page data.
        new RewardMgr().Add_Reward(first);
        new RewardMgr().Add_Reward(second);
        // While a guide runs, the third reward must neither open nor append. The flag is restored
        // at once because GuideMgr is shared with other tests.
        GuideMgr.Instance.IsGuideing = true;
        new RewardMgr().Add_Reward(new RewardUIData(1));
        GuideMgr.Instance.IsGuideing = false;
        Assert.Same(first, UIMgr.Instance.PageData[EUIPage.UI_Reward]);
        Assert.Equal(new[] { second }, appended);
    }

    [Fact]
    public void FlagTexturesAreTheFourOfEveryCountedFlag()
    {
        ResourceMgr resources = new GameObject("Resources").AddComponent<ResourceMgr>();
        resources.LoadFlagAssets();
        // Expected keys are flag_red_1 to flag_red_4, then the blue and gold sets: 12 in that
        // order. Each texture's name must equal its key.
        string[] expected = new[] { "flag_red", "flag_blue", "flag_gold" }.SelectMany(flag => Enumerable.Range(1, 4).Select(i => flag + "_" + i)).ToArray();
        Assert.Equal(expected, resources.Dic_TexTure.Keys);
        Assert.All(resources.Dic_TexTure, pair => Assert.Equal(pair.Key, pair.Value.name));
    }

    [Fact]
    public void ArmyAndCityLookUps()
    {
        reserveServiceMgr reserve = new GameObject("Reserve").AddComponent<reserveServiceMgr>();
        reserve.ResSerInst();
        Assert.Equal("icon_archer", reserve.GetArmyIconRes(1002));
        Assert.Equal("Archer", reserve.GetArmyTypeName(1002));
        // An unknown army id such as 9999 gives empty strings, while an unknown city id such as 99
        // gives the text NO FIND.
        Assert.Equal(string.Empty, reserve.GetArmyIconRes(9999));
        Assert.Equal(string.Empty, reserve.GetArmyTypeName(9999));
        Assert.Equal("city_icon_2", reserve.GetCitySpriteResStr(2));
        Assert.Equal("NO FIND", reserve.GetCitySpriteResStr(99));
    }

    [Fact]
    public void ReserveRowShowsItsCostTitleAndOpensTheFiringPopup()
    {
        GameObject row = new GameObject("Row");
        reserveService_Item item = row.AddComponent<reserveService_Item>();
        item.consumeTitle = new GameObject("consumeTitle").AddComponent<UILabel>();
        item.Line2 = new GameObject("Line2");
        GameObject fire = new GameObject("Btn_fire");
        fire.transform.SetParent(item.Line2.transform);
        // Start is sent by hand. It must set the cost title and wire up the Btn_fire child found
        // under Line2.
        row.SendMessage("Start");
        Assert.Equal("Cost", item.consumeTitle.text);
        UIMgr.Instance.Close(EUIPage.UI_Firing_Troops_POP);
        // SendMessage reaches only components on the button, so the click lands only if Start
        // attached a UIEventListener there. The popup's page data must then be the row item
        // itself.
        fire.SendMessage("OnClick");
        Assert.Same(item, UIMgr.Instance.PageData[EUIPage.UI_Firing_Troops_POP]);
    }

    [Fact]
    public void SdkCallsReachTheActivityUnderTheirNames()
    {
        AndroidFenvebex sdk = new AndroidFenvebex();
        // Cleared after construction, so calls made by the constructor are not in the expected
        // list.
        AndroidJavaObject.Calls.Clear();
        sdk.LoginGuest();
        sdk.ShowQuarorioSwitchAccountView();
        sdk.LogOut();
        sdk.Bind(FenvebexBindType.Google);
        sdk.SendEvent(FenvebexEventType.Pay, new[] { "a", "b" }, "tok");
        sdk.ShowHelpShiftFAQ(new Dictionary<FenvebexHelpMeta, string> { { FenvebexHelpMeta.UserId, "7" }, { FenvebexHelpMeta.ServerId, "2" } }, new List<FenvebexHelpTag> { FenvebexHelpTag.Pay, FenvebexHelpTag.Account });
        sdk.ShowWebView("http://localhost/faq");
        sdk.Pay("gold_1", "ext");
        sdk.RePay("ext2");
        sdk.GetFbName();
        sdk.GetGcName();
        string device = sdk.GetDeviceInfo();
        // Each call renders as its name with its arguments joined by |. Bind(2) is Google's enum
        // value (Facebook 0, GameCenter 1, Google 2). The help call carries the base class's
        // strings, UserId=7,ServerId=2 and Pay,Account.
        Assert.Equal(new[]
        {
            "Login()", "SwitchAccountView()", "LogOut()", "Bind(2)", "SendEvent(Pay|a,b|tok)", "ShowHelpShiftFAQ(UserId=7,ServerId=2|Pay,Account)",
            "ShowWebView(http://localhost/faq)", "Pay(gold_1|ext)", "RePay(ext2)", "GetFbName()", "GetGcName()", "GetDeviceInfo()",
        }, AndroidJavaObject.Calls.Select(call => call.Key + "(" + string.Join("|", call.Value) + ")"));
        // The string returned through AndroidJavaObject.Call<T> holds the machine name here.
        Assert.Contains(System.Environment.MachineName, device);
        Assert.Equal("IAP", sdk.GetIAP());
        Assert.Equal("gold_pay_point_google", sdk.GetPayTable());
    }
}
