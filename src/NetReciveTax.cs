/*
 * Handles tax messages. Each method reads T-keyed fields, writes tax counters to
 * UserDataManager.Tax and coin, points, loyalty or fame to Player, then notifies
 * NetworkEventDispatcher and usually opens an alarm popup. GetConvertHero builds the VoUdTax
 * record that ScTaxCurrentInfo stores as a whole. ScTaxReceive and ScForcedTaxReceive work out
 * gains by subtracting stored totals from new ones, so they must read the old values before
 * writing. ScEventResult instead adds signed deltas to stored values and clamps the results.
 */
using System;
using Util;
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Entities.Data;
using Model.UserData.vo;
using Model.UserData;
using Model.GameData.vo;
using EventDispatcher;

public class NetReciveTax : NetReciveBase
{
    public NetReciveTax()
    {
    }

    /// <summary>
    /// Builds a new VoUdTax from the three counters of a nested object.
    /// </summary>
    public VoUdTax GetConvertHero(ISFSObject dt)
    {
        VoUdTax temp = new VoUdTax();
        temp.DayReceiveTaxCount = dt.GetInt("T1");				//	오늘 세금 징수 횟수
        temp.DayForcedReceiveTaxCount = dt.GetInt("T2");		//	오늘 강제 세금 징수 횟수
        temp.ETaxEventID = dt.GetInt("T3");					//	세금 이벤트 코드
        return temp;
    }

    /// <summary>
    /// Loads the full tax state: the T1 record, then prosperity, guild research level, season and
    /// the two market values. The completion action is raised only after all of these writes.
    /// </summary>
    public void ScTaxCurrentInfo(ISFSObject dt)
    {
        ISFSObject obj = dt.GetSFSObject("T1");

        VoUdTax info = GetConvertHero(obj);
        UserDataManager.GetInstance().Tax.SetTax(info);

        int tmpProsperity = dt.GetInt("T2");
        int tmpgrlevel = dt.GetInt("T3");
        int tmpSeasonid = dt.GetInt("T4");

        #region 장터 추가
        int tmpcoin = dt.GetInt("T5");
        int tmpsell = dt.GetInt("T6");
        #endregion

        //  길드연구 업데이트
        UserDataManager.GetInstance().Tax.UpdateGuildresearchlevel(tmpgrlevel);

        //  번영도
        UserDataManager.GetInstance().PlayerCity.SetProsperity(tmpProsperity);

        //  수확의 계절
        UserDataManager.GetInstance().Player.UpdateESeasonID(tmpSeasonid);

        #region 장터 추가
        UserDataManager.GetInstance().Tax.GetTaxCoin = tmpcoin;
        UserDataManager.GetInstance().PlayerCity.SetSharerate(tmpsell);
        #endregion

        NetworkEventDispatcher.GetInstance().ReciveTaxDataComplateAction();
    }

    public void ScTaxReceive(ISFSObject dt)
    {
        int tmpDayReceiveTaxCount = dt.GetInt("T1");
        int tmpLoyalty = dt.GetInt("T2");
        int tmpPoint = dt.GetInt("T3");
        int tmpCoin = dt.GetInt("T4");
        int tmpETaxEventID = dt.GetInt("T5");

        // Gains are derived before the Update calls overwrite the totals. Holding 1000 coin and
        // receiving T4 = 1250 gives incCoin 250; reading after the updates would always give 0.
        int incCoin = tmpCoin - UserDataManager.GetInstance().Player.GetCoin();
        int incPoint = tmpPoint - UserDataManager.GetInstance().Player.GetPoint();

        UserDataManager.GetInstance().Tax.UpdateDayReceiveTaxCount(tmpDayReceiveTaxCount);

        UserDataManager.GetInstance().Player.UpdateCityLoyalty(tmpLoyalty);
        UserDataManager.GetInstance().Player.UpdatePoint(tmpPoint);
        UserDataManager.GetInstance().Player.UpdateCoin(tmpCoin);

        UserDataManager.GetInstance().Tax.UpdateETaxEventID(tmpETaxEventID);

        #region 장터 추가

        UserDataManager.GetInstance().Tax.GetTaxCoin = dt.GetInt("T7");
        Debug.Log("GetTaxCoin: " + UserDataManager.GetInstance().Tax.GetTaxCoin);
        
        #endregion

        // Listeners are notified before the popup text is built; the text uses only the gains
        // computed above.
        NetworkEventDispatcher.GetInstance().UpdateReciveTaxAction();

        string alramMessage = GameDataManager.GetInstance().GetLang("UI_TASK_MONEY") + ": +" + incCoin;
        // A points line and a top banner are added only for a positive point gain. A zero or
        // negative change shows the coin line alone.
        if (incPoint > 0)
        {
            alramMessage = alramMessage + "     " + CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TAX_GETGOLD"), incPoint.ToString()); ;

            UILabel itemMessage = GameObject.Find("ItemMessage").GetComponent<UILabel>();
            itemMessage.text = GameDataManager.GetInstance().GetLang("UI_TAX_GOLD_GET").Replace("{1}", CommonUtil.GetInstance().ConvNumToStr(incPoint));
            GameObject.Find("VMController").GetComponent<VMController>().TopMessage(itemMessage);
        }

        // Jewelry needs both the Config flag and a present T8. The ID supplies the display name,
        // and one unit is added to the item store.
        if (Config.Update_Jewelry && dt.IsNull("T8") == false)
        {

            int incJewelry = dt.GetInt("T8");
            VoGdJewelry jewelry = GameDataManager.GetInstance().GetJewelry(incJewelry);
            UserDataManager.GetInstance().Item.AddJewelryCount(incJewelry, 1);

            alramMessage = alramMessage + "     " + GameDataManager.GetInstance().GetLang(jewelry.Name) + " x1";
        }

        // T9 is appended as its own paragraph only when present and above zero.
        if (dt.IsNull("T9") == false)
        {
            int tmpCount = dt.GetInt("T9");
            if (tmpCount > 0)
            {
                alramMessage = alramMessage + "\n\n" + GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_101").Replace("{1}", tmpCount.ToString());
            }
        }

        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.ALARM_2);
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(alramMessage, false);
    }

    /// <summary>
    /// Same flow as ScTaxReceive but for the forced count. It raises ReciveTaxDataComplateAction,
    /// formats the coin gain with ConvNumToStr, and reads no market, jewelry or T9 fields.
    /// </summary>
    public void ScForcedTaxReceive(ISFSObject dt)
    {
        int tmpDayForcedReceiveTaxCount = dt.GetInt("T1");
        int tmpLoyalty = dt.GetInt("T2");
        int tmpPoint = dt.GetInt("T3");
        int tmpCoin = dt.GetInt("T4");
        int tmpETaxEventID = dt.GetInt("T5");

        int incCoin = tmpCoin - UserDataManager.GetInstance().Player.GetCoin();
        int incPoint = tmpPoint - UserDataManager.GetInstance().Player.GetPoint();

        UserDataManager.GetInstance().Tax.UpdateDayForcedReceiveTaxCount(tmpDayForcedReceiveTaxCount);

        UserDataManager.GetInstance().Player.UpdateCityLoyalty(tmpLoyalty);
        UserDataManager.GetInstance().Player.UpdatePoint(tmpPoint);
        UserDataManager.GetInstance().Player.UpdateCoin(tmpCoin);

        UserDataManager.GetInstance().Tax.UpdateETaxEventID(tmpETaxEventID);

        NetworkEventDispatcher.GetInstance().ReciveTaxDataComplateAction();

        string alramMessage = GameDataManager.GetInstance().GetLang("UI_TASK_MONEY") + ": +" + CommonUtil.GetInstance().ConvNumToStr(incCoin);
        if (incPoint > 0)
        {
            alramMessage = alramMessage + "     " + CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TAX_GETGOLD"), incPoint.ToString()); ;

            UILabel itemMessage = GameObject.Find("ItemMessage").GetComponent<UILabel>();
            itemMessage.text = GameDataManager.GetInstance().GetLang("UI_TAX_GOLD_GET").Replace("{1}", CommonUtil.GetInstance().ConvNumToStr(incPoint));
            GameObject.Find("VMController").GetComponent<VMController>().TopMessage(itemMessage);
        }

        // Checked after the count is updated, so only the message that brings the count to exactly
        // 50 triggers the achievement; 49 or 51 do not.
        if (UserDataManager.GetInstance().Tax.GetDayForcedReceiveTaxCount() == 50)
        {
            GameDataManager.GetInstance().IncAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 0);
        }
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.ALARM_2);
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(alramMessage, false);
    }

    /// <summary>
    /// Applies a tax event's signed deltas. Each nonzero field is added to its stored value,
    /// clamped, and appended to one popup line; zero fields are skipped entirely.
    /// </summary>
    public void ScEventResult(ISFSObject dt)
    {
        int eTaxRandomReward = dt.GetInt("T1");
        int address = dt.GetInt("T2");
        int coin = dt.GetInt("T3");
        int point = dt.GetInt("T4");
        double cityIndex = dt.GetDouble("T5");
        int remainTime = dt.GetInt("T6");
        int dayReceiveTaxCount = dt.GetInt("T7");

        int resultUpadteVal = 0;
        string msgLog = string.Empty;
        if (eTaxRandomReward != 0)
        {
            // Loyalty is clamped to 0..100: 95 + 10 stores 100, and 3 + (-5) stores 0.
            resultUpadteVal = UserDataManager.GetInstance().Player.GetCityLoyalty() + eTaxRandomReward;
            if (resultUpadteVal > 100)
                resultUpadteVal = 100;
            else if (resultUpadteVal <= 0)
                resultUpadteVal = 0;

            UserDataManager.GetInstance().Player.UpdateCityLoyalty(resultUpadteVal);
            msgLog = msgLog + GameDataManager.GetInstance().GetLang("UI_LEVY_l_TownPeople") + " : +" + eTaxRandomReward + "     ";
        }

        if (address != 0)
        {
            // Points, coin and fame are only floored at 0. A sum of exactly 0 also takes the else
            // branch and stores 0.
            resultUpadteVal = UserDataManager.GetInstance().Player.GetPoint() + address;
            if (resultUpadteVal > 0)
                UserDataManager.GetInstance().Player.UpdatePoint(resultUpadteVal);
            else
            {
                resultUpadteVal = 0;
                UserDataManager.GetInstance().Player.UpdatePoint(0);
            }
            msgLog = msgLog + CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TAX_GETGOLD"), address.ToString()) + "     ";

            if (address > 0)
            {
                UILabel itemMessage = GameObject.Find("ItemMessage").GetComponent<UILabel>();
                itemMessage.text = GameDataManager.GetInstance().GetLang("UI_TAX_GOLD_GET").Replace("{1}", CommonUtil.GetInstance().ConvNumToStr(address));
                GameObject.Find("VMController").GetComponent<VMController>().TopMessage(itemMessage);
            }
        }

        if (coin != 0)
        {
            resultUpadteVal = UserDataManager.GetInstance().Player.GetCoin() + coin;
            if (resultUpadteVal > 0)
                UserDataManager.GetInstance().Player.UpdateCoin(resultUpadteVal);
            else
            {
                resultUpadteVal = 0;
                UserDataManager.GetInstance().Player.UpdateCoin(0);
            }

            // A negative coin delta strips "+" from the template, so the sign comes from the
            // number itself.
            if (coin > 0)
                msgLog = msgLog + CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TAX_GETMONEY"), coin.ToString()) + "     ";
            else
                msgLog = msgLog + CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TAX_GETMONEY").Replace("+", string.Empty), coin.ToString()) + "     ";
        }

        if (point != 0)
        {
            resultUpadteVal = UserDataManager.GetInstance().Player.GetFame() + point;
            if (resultUpadteVal > 0)
                UserDataManager.GetInstance().Player.UpdateFame(resultUpadteVal);
            else
            {
                resultUpadteVal = 0;
                UserDataManager.GetInstance().Player.UpdateFame(0);
            }
            msgLog = msgLog + GameDataManager.GetInstance().GetLang("UI_LEVY_PRESTIGECHANGE") + " : +" + point + "     ";
        }

        if (remainTime != 0)
        {
            // The wait time for cityIndex is reduced and floored at 0: 600 - 120 stores 480, and
            // 100 - 120 stores 0. The floored value is the one shown in the message.
            int currRemainTime = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeData(cityIndex).RemainTime;
            int resultRemainTime = currRemainTime - remainTime;
            if (resultRemainTime > 0)
                UserDataManager.GetInstance().WaittingTime.GetWaittingTimeData(cityIndex).RemainTime = resultRemainTime;
            else
            {
                resultRemainTime = 0;
                UserDataManager.GetInstance().WaittingTime.GetWaittingTimeData(cityIndex).RemainTime = 0;
            }

            msgLog = msgLog + CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_MSGBOX_WORLD_CITY_MOVEIN_CD"), GameTime.GetInstance().ConvertSecToMin(resultRemainTime)) + "     ";
        }

        if (dayReceiveTaxCount != 0)
        {
            // The delta is added to the stored daily count, not assigned to it.
            resultUpadteVal = UserDataManager.GetInstance().Tax.GetDayReceiveTaxCount() + dayReceiveTaxCount;
            UserDataManager.GetInstance().Tax.UpdateDayReceiveTaxCount(resultUpadteVal);

            msgLog = msgLog + GameDataManager.GetInstance().GetLang("UI_LEVY_l_LevyNum") + " : " + dayReceiveTaxCount + "     ";
        }

        // Reset to 0 on every result, even when all deltas were zero.
        UserDataManager.GetInstance().Tax.UpdateETaxEventID(0);


        #region 장터 추가

        int tmpInfo = dt.GetInt("T8");
        UserDataManager.GetInstance().Tax.GetTaxCoin = tmpInfo;
        #endregion


        NetworkEventDispatcher.GetInstance().TaxEventResultAction();
        // The popup opens only if at least one delta was nonzero, since only those branches append
        // text.
        if (msgLog.Length > 0)
            PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msgLog, false);
    }
}
