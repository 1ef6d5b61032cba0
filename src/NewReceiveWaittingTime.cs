/*
 * Keeps the local list of waiting timers in step with the server. AddWaittingTime builds a
 * VoUdWaittingTime from W1 to W4 and stores it, and ScWaittingTimeInfo calls it for each element
 * of a server array. ScWaittingTimeInit zeroes the matching timers and applies the point value and
 * item count from the reply. ScWaittingTimeDecrease sets a new remaining time on an existing
 * timer.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;


using Model.UserData.vo;
using Model.UserData;

public class NewReceiveWaittingTime : NetReciveBase
{
    public NewReceiveWaittingTime()
    {

    }

    public void AddWaittingTime(ISFSObject dt)
    {
        VoUdWaittingTime vo = new VoUdWaittingTime();
        vo.UpdateOwnerWaittingTimeID( dt.GetDouble("W1") );
        vo.UpdateEWaittingTimeTypeID( dt.GetInt("W2") );
        vo.UpdateRemainTime( dt.GetInt("W3") );
        vo.UpdateIsWait( dt.GetInt("W4") );
        UserDataManager.GetInstance().WaittingTime.AddWaittingTime(vo);
    }


    public void ScWaittingTimeInfo(ISFSArray dt)
    {
        if(dt.Size() == 0)
        {
            return;
        }
        
        for(int i = 0; i< dt.Size(); i++)
        {
            ISFSObject wtObj = dt.GetSFSObject(i);
            AddWaittingTime(wtObj);
        }
    }

    public void ScWaittingTimeInit(ISFSObject dt)
    {
        double ownerid = dt.GetDouble("W1");
        foreach( VoUdWaittingTime vo in UserDataManager.GetInstance().WaittingTime.GetAllWaittingTimeList())
        {
            if(vo.OwnerWaittingTimeID == ownerid)
            {
                vo.RemainTime = 0;
            }
        }

        int pointcount = dt.GetInt("W2");
        UserDataManager.GetInstance().Player.UpdatePoint(pointcount);

        double itemobjectid = dt.GetDouble("W3");
        // A W3 of -1 skips the item step. Otherwise W4 is the item's remaining count: 0 or less
        // deletes the item, and a value such as 2 sets its count to 2.
        if(itemobjectid != -1)
        {
            int print = dt.GetInt("W4");
            if(print <= 0)
            {
                UserDataManager.GetInstance().Item.DeleteItem(itemobjectid);
            }
            else
            {
                UserDataManager.GetInstance().Item.SetItemCount(itemobjectid, print);
            }
        }


        EventDispatcher.NetworkEventDispatcher.GetInstance().ScWaittingTimeInitAction();
    }


    public void ScWaittingTimeDecrease(ISFSObject dt)
    {
        // Uses the keys Wt4_a and Wt4_b instead of the W keys used elsewhere in this class.
        double ownerid = dt.GetDouble("Wt4_a");
        int remaintime = dt.GetInt("Wt4_b");
        VoUdWaittingTime vo = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeData(ownerid);
        vo.UpdateRemainTime(remaintime);
    }

}
