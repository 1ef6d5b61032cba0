/*
 * Keeps three in-memory mailboxes (received, received system and sent) plus a capacity value for
 * each. Mails are added one at a time at the front or the end, and lookups and deletions match on
 * OwnerMailID. The two received lists are re-sorted newest first each time they are fetched. The
 * getters return the stored lists themselves, so caller changes affect this object.
 */
using System.Collections.Generic;
using System;

public class DaoUdMail
{
    private List<VoUdMail> ListReceiveMail;
    private List<VoUdMail> ListReceiveSysMail;
    private List<VoUdMail> ListSendMail;

    /// <summary>
    /// These capacities are only stored and returned by the setters and getters; no add method
    /// checks them, so a list can hold more mails than they say.
    /// </summary>
    public int MaxReceiveCount;
    public int MaxReceiveSysCount;
    public int MaxSendCount;


    public DaoUdMail()
    {
        ListReceiveMail = new List<VoUdMail>();
        ListReceiveSysMail = new List<VoUdMail>();
        ListSendMail = new List<VoUdMail>();
    }

    #region 수신함 편지함 증가값
    public void AddReceiveMail(VoUdMail obj, bool IsFirst)
    {
        if (obj == null)
        {
            return;
        }

        // A mail whose OwnerMailID is already present is dropped and the stored copy stays
        // unchanged; AddSendMail merges instead.
        foreach (VoUdMail item in this.ListReceiveMail)
        {
            if (item.OwnerMailID == obj.OwnerMailID)
            {
                return;
            }
        }

        // IsFirst true puts the mail at index 0, while false appends it to the end.
        if (IsFirst == true)
        {
            this.ListReceiveMail.Insert(0, obj);
        }
        else
        {
            this.ListReceiveMail.Add(obj);
        }
    }

    public void AddReceiveSysMail(VoUdMail obj, bool IsFirst)
    {
        if (obj == null)
        {
            return;
        }

        foreach (VoUdMail item in this.ListReceiveSysMail)
        {
            if (item.OwnerMailID == obj.OwnerMailID)
            {
                return;
            }
        }

        if (IsFirst == true)
        {
            this.ListReceiveSysMail.Insert(0, obj);
        }
        else
        {
            this.ListReceiveSysMail.Add(obj);
        }
    }

    public List<VoUdMail> GetReceiveMailList()
    {
        // Sorts in place by ReceiveTime descending, so times 5, 9, 7 become 9, 7, 5. Equal times
        // compare as 0, and List.Sort is not stable, so their order may change between calls.
        this.ListReceiveMail.Sort(delegate (VoUdMail x, VoUdMail y) {
            return x.ReceiveTime == y.ReceiveTime ? 0 : x.ReceiveTime > y.ReceiveTime ? -1 : 1;
        });
        return this.ListReceiveMail;
    }

    public List<VoUdMail> GetReceiveSysMailList()
    {
        this.ListReceiveSysMail.Sort(delegate (VoUdMail x, VoUdMail y) {
            return x.ReceiveTime == y.ReceiveTime ? 0 : x.ReceiveTime > y.ReceiveTime ? -1 : 1;
        });
        return this.ListReceiveSysMail;
    }

    public void SetMaxReceiveCount(int val)
    {
        this.MaxReceiveCount = val;
    }

    public int GetMaxReceiveCount()
    {
        return this.MaxReceiveCount;
    }

    public void SetMaxReceiveSysCount(int val)
    {
        this.MaxReceiveSysCount = val;
    }

    public int GetMaxReceiveSysCount()
    {
        return this.MaxReceiveSysCount;
    }
   
    public void DeleteReceiveMail(double id)
    {
        // Walks backwards so that RemoveAt does not shift an unvisited element into the current
        // index; every entry with the id is removed.
        for (int i = ListReceiveMail.Count - 1; i >= 0; i--)
        {
            if (ListReceiveMail[i].OwnerMailID == id)
            {
               ListReceiveMail.RemoveAt(i);
            }
        }
    }

    public void DeleteSendMail(double id)
    {
        for (int i = ListSendMail.Count - 1; i >= 0; i--)
        {
            if (ListSendMail[i].OwnerMailID == id)
            {
                ListSendMail.RemoveAt(i);
            }
        }
    }
    #endregion


     #region  "보낸 사람에 대한 처리
    
    /// <summary>
    /// Only the normal received list is searched; system mails are not touched here.
    /// </summary>
    public void SetIsRead(double ownermailid, int isread)
    {
        foreach (VoUdMail item in this.ListReceiveMail)
        {
            if (item.OwnerMailID == ownermailid)
            {
                item.IsRead = isread;
            }
        }
    }


    public void AddSendMail(VoUdMail obj, bool IsFirst)
    {
        if (obj == null)
        {
            return;
        }

        // Unlike the received lists, a duplicate sent mail refreshes the stored entry through
        // SetMail and keeps its position.
        foreach (VoUdMail item in ListSendMail)
        {
            if (item.OwnerMailID == obj.OwnerMailID)
            {
                item.SetMail(obj);
                return;
            }
        }

        if (IsFirst == true)
        {
            this.ListSendMail.Insert(0, obj);
        }
        else
        {
            this.ListSendMail.Add(obj);
        }
    }

    /// <summary>
    /// Returned unsorted, in the order set by IsFirst on each add.
    /// </summary>
    public List<VoUdMail> GetSendMail()
    {
        return this.ListSendMail;
    }

    public void SetMaxSendCount(int val)
    {
        this.MaxSendCount = val;
    }

    public int GetMaxSendCount()
    {
        return this.MaxSendCount;
    }

    #endregion


}
