/*
 * Applies server replies about Facebook linking to the local player data, then swaps the linking
 * popups. ScRigesterFaceBook stores the linked ID and name plus updated point, treasure box and
 * offering values, then replaces the connect popup with the completed one. ScLeaveFaceBook does
 * the reverse. ScAddFriend records new friends, the point and friend counts, shows a reward popup
 * when the count reaches 10, shows popups for an optional item or hero, and refreshes an open
 * friend popup. Every handler reads its fields by fixed keys "F1" onward, so the keys must match
 * the server's layout.
 */
using System;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;
using Sfs2X.Core;

using Model.UserData.vo;
using Model.GameData.vo;

/*          Script 설명                                                                                */
/*------------------------------------------------------------------------------------------------*/
/* NetReciveFaceBook
* 페이스북 연동 [Recive Script]
*/
/*------------------------------------------------------------------------------------------------*/


public class NetReciveFaceBook : NetReciveBase
{
    /// <summary>
    /// Reads F1–F5 and writes each into the player before RegisterFaceBook is called with the same
    /// ID, so the player already holds the ID and name when registration runs.
    /// </summary>
    public void ScRigesterFaceBook(ISFSObject dt)
    {
        double id = dt.GetDouble("F1");
        UserDataManager.GetInstance().Player.SetFaceBookID(id);

        int point = dt.GetInt("F2");
        UserDataManager.GetInstance().Player.UpdatePoint(point);

        int treasure = dt.GetInt("F3");
        UserDataManager.GetInstance().Player.UpdateTreasureBox(treasure);

        int offering = dt.GetInt("F4");
        UserDataManager.GetInstance().Player.UpdateOffering(offering);

        string name = dt.GetUtfString("F5");
        UserDataManager.GetInstance().Player.SetFaceBookName(name);

        UserDataManager.GetInstance().Player.RegisterFaceBook(id);

        { // popup Open    
       
            // The controller object is looked up by name on each call. The completed popup is
            // opened first, then the connect popup is removed.
            GameObject.Find("VMController").GetComponent<VMController>().fbPop2(); //페이스북 연동 completed!!!! popup
            GameObject.Find("VMController").GetComponent<VMController>().delfbPop1(); //connect here to 페이스북 popup delete
        }
    }

    void meFeedHandler(string error, object result)
    {
    }
    public void ScLeaveFaceBook(ISFSObject dt)
    {
        // F1 is a code passed to LeaveFaceBook and F2 a sync type. Both are applied before the
        // connect popup is reopened and the completed popup removed.
        int code = dt.GetInt("F1");
        int syncType = dt.GetInt("F2");
        UserDataManager.GetInstance().Player.LeaveFaceBook(code);
        UserDataManager.GetInstance().Player.UpdateFBSyncType(syncType);
        

        { // popup Open
            GameObject.Find("VMController").GetComponent<VMController>().fbPop1();
            GameObject.Find("VMController").GetComponent<VMController>().delfbPop2();
        }
    }

    public void ScAddFriend(ISFSObject dt)
    {
  
        // Each ID in F1 is added one at a time. An empty array adds nothing, but the rest of the
        // reply is still applied.
        double[] arrObj = dt.GetDoubleArray("F1");
        foreach (double val in arrObj)
        {
            UserDataManager.GetInstance().Player.AddFaceBookFriend(val);
        }

        int pointChange = dt.GetInt("F2");
        int oldSize = UserDataManager.GetInstance().Player.GetPoint();
        // probPoint must be taken before UpdatePoint replaces the stored point. With 120 stored
        // and F2 = 170 it is 50, which the reward popup later shows as "+50".
        int probPoint = pointChange - oldSize;
        UserDataManager.GetInstance().Player.UpdatePoint(pointChange);

        int nSize = dt.GetInt("F3");
        int nowSize = UserDataManager.GetInstance().Player.GetFaceBookCount();
        UserDataManager.GetInstance().Player.SetFaceBookCount(nSize);

        // The reward message appears only when the count crosses 10 within this reply. With 9
        // before and 10 after it shows; with 10 before and 12 after it does not.
        if (nowSize < 10 && nSize >= 10)
        {
            string str = GameDataManager.GetInstance().GetLang("UI_REWARD_0014_TYPE") + ": +" + probPoint;
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str, string.Empty, null);
        }

        // F4 and F5 are optional. When present, the item or hero is added through SMReceiveManager
        // and its localized name is shown in its own popup.
        if (dt.GetSFSObject("F4") != null)
        {
            ISFSObject uditem = dt.GetSFSObject("F4");
            VoUdItem item = SMReceiveManager.GetInstance().AddItem(uditem);
            VoGdPartsItem partItem = GameDataManager.GetInstance().GetPartItemData(item.EItemID);

            string str = GameDataManager.GetInstance().GetLang(partItem.Name) + "x 1";
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str, string.Empty, null);
        }

        if (dt.GetSFSObject("F5") != null)
        {
            ISFSObject uditem = dt.GetSFSObject("F5");
            VoUdHero hero  = SMReceiveManager.GetInstance().AddNewHero(uditem);

            // The hero's name key is localized first, then put in place of "{1}" in the
            // FB_HERO_GET text.
            string str = GameDataManager.GetInstance().GetLang("FB_HERO_GET").Replace("{1}" , GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetHeroData(hero.EHeroID).Name));
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str, string.Empty, null);
        }

        int dayCount = dt.GetInt("F6");
        UserDataManager.GetInstance().Player.SetFaceBookTodayCount(dayCount);


        // The popup is found by its instantiated clone name and refreshed only if it exists in the
        // scene.
        GameObject facebookpopup = GameObject.Find("FacebookPopup2(Clone)");
        if (facebookpopup)
        {
            facebookpopup.GetComponent<VFacebookPopup2>().textUpdate();
        }
    }
}
