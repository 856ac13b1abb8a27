/*
 * Tests for the reserve-service flow, run through Program helpers: BuildCity sets up the city and
 * returns the flag object, TapFlag taps a point, and Program.Server holds the server-side data.
 * All tests share singletons such as SceneMgr, UIMgr, DataMgr and reserveServiceMgr, so each test
 * first resets the state it checks, for example by closing a page, clearing the timer queue or
 * setting the scene. Event listeners are added and removed within the test that uses them.
 */
using System.Collections.Generic;
using System.Linq;
using proto.new_message;
using UnityEngine;
using Xunit;

public class ReserveTests
{
    /// <summary>
    /// Tap point used where a tap is expected to miss the flag.
    /// </summary>
    private static readonly Vector3 OffTheFlag = new Vector3(300, 300, 0);

    [Fact]
    public void StartReadsTheSettingConnectsAndEntersTheCity()
    {
        // Starting from the login scene lets the last assertion show that BuildCity moved the game
        // to the city scene.
        SceneMgr.Instance.Cur_Scene = Scene_Type.Scene_Login;
        Program.BuildCity();
        Assert.Equal(10001u, DataMgr.Instance.UserData.UserID);
        Assert.Equal(new uint[] { 501, 502 }, DataMgr.Instance.CastlesInfo.Select(castle => castle.GUID));
        Assert.Equal(12, ResourceMgr.Instance.Dic_TexTure.Count);
        Assert.Equal(Scene_Type.Scene_City, SceneMgr.Instance.Cur_Scene);
        reserveServiceMgr.Instance.c2s_get_ReserveService_request();
        Assert.Equal(500u, reserveServiceMgr.Instance.ReserveServiceAllNum);
    }

    [Fact]
    public void FlagTapOpensTheReserveScreenWithTheServersData()
    {
        // Records every operate type raised, in order, so the test can check both that nothing
        // fires and what fires.
        List<internal_operate_type> raised = new List<internal_operate_type>();
        System.Action<internal_operate_type> listener = type => raised.Add(type);
        EventSysteam.ArmyInfo_Response += listener;
        GameObject flag = Program.BuildCity();
        reserveServiceMgr rs = reserveServiceMgr.Instance;
        // Closing the page first means the later NotNull check proves that a tap opened it.
        UIMgr.Instance.Close(EUIPage.UI_ReserveService);

        // Three taps that must do nothing: the pointer is over a UI button, the tap misses the
        // flag, and the scene is not the city.
        UICamera.hoveredObject = new GameObject("Button");
        Program.TapFlag(flag, Program.FlagPosition);
        UICamera.hoveredObject = UICamera.mainCamera.gameObject;
        Program.TapFlag(flag, OffTheFlag);
        SceneMgr.Instance.Cur_Scene = Scene_Type.Scene_Login;
        Program.TapFlag(flag, Program.FlagPosition);
        SceneMgr.Instance.Cur_Scene = Scene_Type.Scene_City;
        Assert.Null(UIMgr.Instance.GetPage(EUIPage.UI_ReserveService));
        Assert.Empty(rs.ReserveService_list);
        Assert.Empty(raised);

        // Two taps, one with training unfinished and one with it finished, which are expected to
        // raise none and then create_army.
        Program.TapFlag(flag, Program.FlagPosition);
        armygather.Instance.p_TrainIngIscomplete = true;
        Program.TapFlag(flag, Program.FlagPosition);
        armygather.Instance.p_TrainIngIscomplete = false;
        EventSysteam.ArmyInfo_Response -= listener;

        Assert.NotNull(UIMgr.Instance.GetPage(EUIPage.UI_ReserveService));
        // The total of 500 is the sum of the listed counts, 300 + 200.
        Assert.Equal(new[] { 300, 200 }, rs.ReserveService_list.Select(item => item.all_count));
        Assert.Equal(500u, rs.ReserveServiceAllNum);
        Assert.Equal(new Dictionary<int, int> { { 501, 200 }, { 502, 100 } }, rs.G_maxValueByCity);
        Assert.Equal(40, rs.CallUpIngGroup[501].Single(item => item.config_id == 1002).all_count);
        Assert.Equal(new Dictionary<uint, bool> { { 501, true }, { 502, false } }, rs.IsCalluping_State_Group);
        Assert.Equal(new Dictionary<int, int> { { 501, 150 }, { 502, 30 } }, rs.AllCity_army_CountByCityID);
        Assert.Equal(new Dictionary<int, int> { { 501, 20 }, { 502, 0 } }, rs.AllCity_Trap_CountByCityID);
        Assert.Equal(new Dictionary<int, int> { { 501, 10 }, { 502, 5 } }, rs.AllCity_hurt_count_CountByCityID);
        // In-city counts are army minus hurt, for example 150 - 10 = 140 and 30 - 5 = 25; traps
        // are not subtracted.
        Assert.Equal(new Dictionary<int, int> { { 501, 140 }, { 502, 25 } }, rs.AllCity_army_InCity);
        Assert.Equal(new[] { internal_operate_type.internal_operate_type_none, internal_operate_type.internal_operate_type_create_army }, raised);
    }

    [Fact]
    public void RefreshReopensTheScreenWithNewData()
    {
        Program.BuildCity();
        UIMgr.Instance.Close(EUIPage.UI_ReserveService);
        // Changing 300 to 120 should make the total 120 + 200 = 320 once the refresh event is
        // raised.
        Program.Server.Reserve[0].all_count = 120;
        Program.Server.Calluping[502] = new List<army_num_info> { new army_num_info { config_id = 1001, all_count = 10 } };
        EventSysteam.RaiseUpdataRsUI();
        Assert.NotNull(UIMgr.Instance.GetPage(EUIPage.UI_ReserveService));
        Assert.Equal(320u, reserveServiceMgr.Instance.ReserveServiceAllNum);
        Assert.True(reserveServiceMgr.Instance.IsCalluping_State_Group[502]);
    }

    [Fact]
    public void CallUpWithinTheCapQueuesTheTimerAndPastItShowsTheError()
    {
        int raised = 0;
        System.Action listener = () => raised++;
        EventSysteam.callup_response += listener;
        GameObject flag = Program.BuildCity();
        Program.TapFlag(flag, Program.FlagPosition);
        reserveServiceMgr rs = reserveServiceMgr.Instance;
        // Clearing the queue lets Single() find only the timer made by this test.
        DataMgr.Instance.CityTimeQueue.Clear();
        UIMgr.Instance.Close(EUIPage.UI_Dialog);

        // 150 is above the city cap of 100 for city 502, so the request is rejected and the totals
        // stay unchanged.
        rs.c2s_callup_request(502, new List<army_num_info> { new army_num_info { config_id = 1001, all_count = 150 } });
        Assert.Equal("The call-up passes the city's limit", UIMgr.Instance.PageData[EUIPage.UI_Dialog]);
        Assert.Equal(500u, rs.ReserveServiceAllNum);
        Assert.False(rs.IsCalluping_State_Group[502]);

        // 50 fits under the cap. The first reserve entry drops from 300 to 250, the total from 500
        // to 450, and only this request raises callup_response.
        rs.c2s_callup_request(502, new List<army_num_info> { new army_num_info { config_id = 1001, all_count = 50 } });
        EventSysteam.callup_response -= listener;
        BarInfo timer = DataMgr.Instance.CityTimeQueue.Single();
        Assert.Equal(TimeQueueType.Recruit_Army, timer.Type);
        Assert.Equal(502u, timer.CityID);
        Assert.Equal(50 * (int)GameServer.SecondsPerTroop, timer.Seconds);
        Assert.Equal(50, rs.CallUpIngGroup[502].Single().all_count);
        Assert.Equal(new[] { 250, 200 }, rs.ReserveService_list.Select(item => item.all_count));
        Assert.Equal(450u, rs.ReserveServiceAllNum);
        Assert.True(rs.IsCalluping_State_Group[502]);
        Assert.Equal(1, raised);
    }
}
