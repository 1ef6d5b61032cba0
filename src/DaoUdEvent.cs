/*
 * Holds the current event, its two player lists and the player's current point total for it.
 * SetEvent passes the event fields on to the VoUdEvent object and keeps the point total here.
 */
using System.Collections.Generic;
using Model;


public class DaoUdEvent
{
    public VoUdEvent Event;

    private List<VoUdEventPlayer> ListAEventPlayers;
    private List<VoUdEventPlayer> ListBEventPlayers;

    public int CurrentPoint;

    public DaoUdEvent()
    {
        Event = new VoUdEvent();
        ListAEventPlayers = new List<VoUdEventPlayer>();
        ListBEventPlayers = new List<VoUdEventPlayer>();
    }

    public void SetEvent(int type , int eeventid, int remaintime, bool isreceive, int curpoint)
    {
        Event.SetEvent(type, eeventid, remaintime, isreceive);
        CurrentPoint = curpoint;
    }

    public void SetEventPlayers(int type , List<VoUdEventPlayer> listplayer)
    {
        // Type 0 fills list A and type 1 fills list B; any other type is ignored. The list passed
        // in is stored as is and replaces the old one.
        if (type == 0)
        {
            ListAEventPlayers = listplayer;
        }
        else if (type == 1)
        {
            ListBEventPlayers = listplayer;
        }
    }

    // get event
    public VoUdEvent getEvent()
    {
        return Event;
    }

    // get PlayerA
    public List<VoUdEventPlayer> getPlayerA()
    {
        return ListAEventPlayers;
    }

    // get PlayerB
    public List<VoUdEventPlayer> getPlayerB()
    {
        return ListBEventPlayers;
    }



    public void ReceiveRequital(int type)
    {
        Event.ReceiveRequital(type);
    }

}
