/*
 * Turns player level-ups, city level-ups and server reward messages into reward display data. The
 * level-up methods read the config row for the level, build a RewardUIData (kind 3 for player, 2
 * for city, 1 for server rewards) from RewardItem entries, and pass it to Add_Reward. Server
 * rewards of type 2 or 3 skip the page and become floating effects on a city land object, sent as
 * an event. Add_Reward opens the reward page, or appends to it through an event if the page is
 * already open.
 */
using System.Collections.Generic;
using UnityEngine;

using proto.new_message;

public class RewardMgr
{
    public RewardMgr()
    {

    }


    /// <summary>
    /// 处理等级提升显示
    /// </summary>
    public void UserLevelUpView(int level)
    {
        Dictionary<string, string> _levelConfig = ConfigMgr.Instance.getLine(level, "player_level");
        // Only rows whose show column is exactly "1" produce any display.
        if (_levelConfig["show"] == "1")
        {
            RewardUIData _reData = new RewardUIData(3);
            _reData.rOprValue = level;
            // The tips1 to tips3 slots pair with icon1 to icon3, and empty tips are skipped. If
            // only tips2 is empty, the data holds two word items.
            for (int i = 1; i <= 3; i++)
            {
                if (_levelConfig[string.Format("tips{0}", i)] != string.Empty)
                {
                    RewardItem _reItem = new RewardItem(RewardItemType.Word);
                    _reItem.rWordValue = I18N.T(_levelConfig[string.Format("tips{0}", i)]);
                    _reItem.iconName = _levelConfig[string.Format("icon{0}", i)];
                    _reData.rItemList.Add(_reItem);
                }
            }
            this.Add_Reward(_reData);
        }
    }

    /// <summary>
    /// 处理城邦提升建筑
    /// </summary>
    public void CityLevelUpView(int level)
    {

        Dictionary<string, string> itemConfig = ConfigMgr.Instance.getLine(level, "city_level");

        RewardUIData _reData = new RewardUIData(2);
        _reData.rOprValue = level;

        RewardItem _reItem1 = new RewardItem(RewardItemType.CityAttr);
        // int.Parse throws if the culture, army_scale or hire_scale column is not an integer.
        _reItem1.rItemCount = int.Parse(itemConfig["culture"]);
        // Each of the three items pairs one city_level column with an icon, a label key and the
        // item_bag description of a fixed item id (110001, 110002 or 110003).
        _reItem1.iconName = ConfigMgr.Instance.getValue("levelup_btn_1", "name", "appkeyicon");
        _reItem1.rWordValue = I18N.T("city_level_1");
        _reItem1.IsItem = true;
        _reItem1.des = I18N.T(ConfigMgr.Instance.getValue(110001, "key_description", "item_bag"));
        _reData.rItemList.Add(_reItem1);

        RewardItem _reItem2 = new RewardItem(RewardItemType.CityAttr);
        _reItem2.rItemCount = int.Parse(itemConfig["army_scale"]);
        _reItem2.iconName = ConfigMgr.Instance.getValue("levelup_btn_2", "name", "appkeyicon");
        _reItem2.rWordValue = I18N.T("city_level_2");
        _reItem2.des = I18N.T(ConfigMgr.Instance.getValue(110002, "key_description", "item_bag"));
        _reItem2.IsItem = true;
        _reData.rItemList.Add(_reItem2);

        RewardItem _reItem3 = new RewardItem(RewardItemType.CityAttr);
        _reItem3.rItemCount = int.Parse(itemConfig["hire_scale"]);
        _reItem3.iconName = ConfigMgr.Instance.getValue("levelup_btn_3", "name", "appkeyicon");
        _reItem3.rWordValue = I18N.T("city_level_3");
        _reItem3.des = I18N.T(ConfigMgr.Instance.getValue (110003, "key_description", "item_bag"));
        _reItem3.IsItem = true;
        _reData.rItemList.Add(_reItem3);
        this.Add_Reward(_reData);
    }

    /// <summary>
    /// 处理返回的收益消息
    /// </summary>
    public void HandleRewardMsg(int reType,int reID,List<reward_info> reList)
    {

        // Any reType other than 1, 2 or 3 is ignored. For type 1, reID becomes the data's
        // rOprValue and each reward_info becomes one item.
        if (reType == 1)
        {
            RewardUIData _reData = new RewardUIData(1);
            _reData.rOprValue = reID;
            for (int i = 0; i < reList.Count; i++)
            {
                RewardItem _reItem = new RewardItem(reList[i].reward_type, reList[i].reward_id, reList[i].reward_value);
                _reData.rItemList.Add(_reItem);
            }
            this.Add_Reward(_reData);
        }
        else if (reType == 2 || reType == 3)
        {
            GameObject obj = CitySceneMgr.Instance.GetCityLandObj(reID);
            // With no land object for reID nothing is shown, and for type 3 the building level-up
            // effect is not set either.
            if (obj == null)
            {
                return;
            }
            List<UIFxInfo> UIList = new List<UIFxInfo>();
            for (int i = 0; i < reList.Count; i++)
            {
                // Each effect carries the land object with the reward's type and value, but not
                // its reward_id.
                UIFxInfo _ui = new UIFxInfo(obj, reList[i].reward_type, reList[i].reward_value);
                UIList.Add(_ui);
            }
            EventMgr.Instance.DispatchEvent<List<UIFxInfo>>(new CoreEvent<List<UIFxInfo>>(EMSG.UI_MainCity_ADD_UIFX, UIList));
            //type 为3 时需要增加建筑升级光效
            if (reType == 3)
            {
                CitySceneMgr.Instance.SetBuildLvUpEffect(reID);
            }
        }
    }




    /// <summary>
    /// 专门发奖励
    /// </summary>
    public void Add_Reward(RewardUIData _reData)
    {
        // While the page is open and a guide is running, the data is neither appended nor queued,
        // so it is not shown.
        if (UIMgr.Instance.GetPage(EUIPage.UI_Reward) != null)
        {
            if (!GuideMgr.Instance.IsGuideing)
                EventMgr.Instance.DispatchEvent<RewardUIData>(new CoreEvent<RewardUIData>(EMSG.UI_Reward_Append_Reward, _reData));
        }
        else
            UIMgr.Instance.Open(EUIPage.UI_Reward,_reData);
    }
}
