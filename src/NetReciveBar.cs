/*
 * Applies bar-visit replies from the server to local user data and then notifies the bar-visit UI.
 * Each handler reads fixed keys from a SmartFoxServer ISFSObject and writes them into the
 * Building, Player or Colony stores of UserDataManager. It fires a BarVisitEventDispatcher action
 * last, so listeners only see state that has already been updated. ScTalkingBar does the most: it
 * deducts the point cost, may add a hero and an item, applies nine resource gains and hands them
 * to the popup.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;



using Model.UserData;




public class NetReciveBar : NetReciveBase
{
    public NetReciveBar()
    {

    }
    
    public void ScBarInfo(ISFSObject dt)
    {
        int[] list = dt.GetIntArray("B1");
        UserDataManager.GetInstance().Building.SetBarInfo(list);
        EventDispatcher.BarVisitEventDispatcher.GetInstance().OpenBarVisitPopupAction();
    }


    public void ScRefreshBar(ISFSObject dt)
    {
        // B1 becomes the current visit id; ScTalkingBar later overwrites the same value from its
        // own B5 key.
        int id = dt.GetInt("B1");
        UserDataManager.GetInstance().Building.SetEBarVisitID(id);

        int count = dt.GetInt("B2");
        UserDataManager.GetInstance().Building.SetRefreshCount(count);

        int point = dt.GetInt("B3");
        // Points are passed to UpdatePoint as the B3 value, whereas ScTalkingBar changes them by
        // deltas through ReducePoint and AddPoint.
        UserDataManager.GetInstance().Player.UpdatePoint(point);

        EventDispatcher.BarVisitEventDispatcher.GetInstance().RefreshBarVisitAction();
    }

    public void ScTalkingBar(ISFSObject dt)
    {
        Model.UserData.vo.VoUdHero hero = null;
        int[] itemInfo = null;
        // The nine slots mirror B3 index for index (result[i] = newData[i]), so the popup receives
        // exactly the amounts that were applied. B3 needs at least nine entries, or the indexing
        // below throws.
        int[] result = new int[9];

        int pointCount = dt.GetInt("B1");
        UserDataManager.GetInstance().Player.ReducePoint(pointCount);

        // hero stays null when B2 is absent, and the popup then receives that null.
        if( !dt.IsNull("B2") )
        {
            ISFSObject heroResult = dt.GetSFSObject("B2");
            hero = SMReceiveManager.GetInstance().AddNewHero(heroResult);
        }
        
        int[] newData = dt.GetIntArray("B3");
        //코인
        result[0] = newData[0];
        UserDataManager.GetInstance().Player.AddCoin( newData[0] );
        //포인트
        result[1] = newData[1];
        UserDataManager.GetInstance().Player.AddPoint( newData[1] );
        //공헌도
        result[2] = newData[2];
        UserDataManager.GetInstance().Player.AddExploit(newData[2]);
        //명성
        result[3] = newData[3];
        UserDataManager.GetInstance().Player.AddFame(newData[3]);
        //군령
        result[4] = newData[4];
        UserDataManager.GetInstance().Player.AddMilitaryCommand(newData[4]);
        //식량
        result[5] = newData[5];
        UserDataManager.GetInstance().Player.AddFood(newData[5]);
        //전서구
        result[6] = newData[6];
        UserDataManager.GetInstance().Player.AddExpBook(newData[6]);
        //나팔
        result[7] = newData[7];
        UserDataManager.GetInstance().Colony.AddPlayerBugle(newData[7]);
        //봄우차
        result[8] = newData[8];
        UserDataManager.GetInstance().Colony.AddPlayerCart( newData[8] );


        // The keys BII, BIT, BIC and BD are read only when BI is present; otherwise itemInfo stays
        // null. When it is set, itemInfo is laid out as [id, type, count].
        if( !dt.IsNull("BI"))
        {
            ISFSArray itemAddInfo = dt.GetSFSArray("BI");
            SMReceiveManager.GetInstance().AddItems(itemAddInfo);

            int itemID = dt.GetInt("BII");
            int itemType = dt.GetInt("BIT");
            int itemCount = dt.GetInt("BIC");
            double deleteObjectID = dt.GetDouble("BD");
            UserDataManager.GetInstance().Item.DeleteItem(deleteObjectID);
            itemInfo = new int[3];
            itemInfo[0] = itemID;
            itemInfo[1] = itemType;
            itemInfo[2] = itemCount;
        }

        int visitCount = dt.GetInt("B4");
        UserDataManager.GetInstance().Building.SetVisitCount(visitCount);
        int visitID = dt.GetInt("B5");
        UserDataManager.GetInstance().Building.SetEBarVisitID(visitID);
        EventDispatcher.BarVisitEventDispatcher.GetInstance().TalkBarPopupAction(result, itemInfo, hero);
    }
}
