/*
 * Holds the current A and B events, each with its remaining time and reward flag. SetEvent and
 * ReceiveRequital choose the slot by comparing type with EEventType.A or B, and any other type
 * changes nothing.
 */
using Model.GameData.vo;

public class VoUdEvent
{
    public VoGdEventA aEvent;
    public int aEventRemainTime;
    public bool aEventIsReceive;
    public VoGdEventB bEvent;
    public int bEventRemainTime;
    public bool bEventIsReceive;

    public VoUdEvent() { }

    public void SetEvent(int type, int eeventid, int remaintime, bool isreceive)
    {
        if (type == (int)EEventType.A)
        {
            aEvent = GameDataManager.GetInstance().GetEventA(eeventid);
            aEventRemainTime = remaintime;
            aEventIsReceive = isreceive;
        }
        else if (type == (int)EEventType.B)
        {
            bEvent = GameDataManager.GetInstance().GetEventB(eeventid);
            bEventRemainTime = remaintime;
            bEventIsReceive = isreceive;
        }
    }

    /// <summary>
    /// Only sets the chosen flag to true; nothing in this class sets it back except a new SetEvent
    /// call.
    /// </summary>
    public void ReceiveRequital(int type)
    {
        if (type == (int)EEventType.A)
        {
            aEventIsReceive = true;
        }
        else if (type == (int)EEventType.B)
        {
            bEventIsReceive = true;
        }
    }
}
