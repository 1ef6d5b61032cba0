/*
 * Collects guild screen notifications in one lazily created shared object. Code that receives a
 * guild result calls the matching ...Action method, and every handler on the paired event runs
 * synchronously in subscription order. Each event has its own parameterless delegate type except
 * the search event, which carries a VoUdGuild through to handlers unchanged. Subscribers must use
 * the same GetInstance object as the raiser, since events on any other instance are separate.
 * Nothing here stores guild data; it only relays calls.
 */
using UnityEngine;
using Model.UserData.vo;

public class GuildEventDispatcher
{


    /// <summary>
    /// Holds the single shared dispatcher and stays null until the first GetInstance call.
    /// </summary>
    private static GuildEventDispatcher _instance;


    /// <summary>
    /// Creates the dispatcher on the first call and hands back that same object afterwards, so
    /// handlers added through one call see events raised through another.
    /// </summary>
    public static GuildEventDispatcher GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GuildEventDispatcher();
        }

        return _instance;
    }

    public delegate void OnReciveGuildListDelegate();
    public event OnReciveGuildListDelegate OnReciveGuildList;
    /// <summary>
    /// Every Action method has this shape. With no handler attached the event field is null and the
    /// call does nothing. Otherwise all handlers run before the method returns, and an exception
    /// from one stops the rest.
    /// </summary>
    public void OnReciveGuildListAction()
    {
        if(OnReciveGuildList != null)
        {
            OnReciveGuildList();
        }
    }

    public delegate void OnReciveGuildSearchDelegate(VoUdGuild guild);
    public event OnReciveGuildSearchDelegate OnReciveGuildSearchList;
    /// <summary>
    /// The guild argument is passed as received, including null, and the same object reaches every
    /// handler.
    /// </summary>
    public void OnReciveGuildSearchListAction(VoUdGuild guild)
    {
        if (OnReciveGuildSearchList != null)
        {
            OnReciveGuildSearchList(guild);
        }
    }


    public delegate void OnReciveGuildCreateDelegate();
    public event OnReciveGuildCreateDelegate OnReciveGuildCreate;
    /// <summary>
    /// The method name differs from the event it raises, OnReciveGuildCreate, so search for the
    /// event name when tracing subscribers.
    /// </summary>
    public void OnReciveGuildCreateCompleteAction()
    {
        if (OnReciveGuildCreate != null)
        {
            OnReciveGuildCreate();
        }
    }

	public delegate void OnReciveGuildMemberListDelegate();
	public event OnReciveGuildMemberListDelegate OnReciveGuildMemberList;
	public void OnReciveGuildMemberListAction()
	{
		if(OnReciveGuildMemberList != null)
		{
			OnReciveGuildMemberList();
		}
	}


	public delegate void OnReciveGuildMemberListRefreshDelegate();
	public event OnReciveGuildMemberListRefreshDelegate OnReciveGuildMemberListRefresh;
	public void OnReciveGuildMemberListRefreshAction()
	{
		if(OnReciveGuildMemberListRefresh != null)
		{
			OnReciveGuildMemberListRefresh();
		}
	}



	public delegate void OnReciveGuildRegMemberListRefreshDelegate();
	public event OnReciveGuildRegMemberListRefreshDelegate OnReciveGuildRegMemberListRefresh;
	public void OnReciveGuildRegMemberListRefreshAction()
	{
		if(OnReciveGuildRegMemberListRefresh != null)
		{
			OnReciveGuildRegMemberListRefresh();
		}

	}

	public delegate void OnReciveGuildRequesListDelegate();
	public event OnReciveGuildRequesListDelegate OnReciveGuildRequestList;
	public void OnReciveGuildRequestListAction()
	{
		if(OnReciveGuildRequestList != null)
		{
			OnReciveGuildRequestList();
		}
	}


	public delegate void OnReciveGuildRequesDelegate();
	public event OnReciveGuildRequesDelegate OnReciveGuildRequest;
	public void OnReciveGuildRequestAction()
	{
		if(OnReciveGuildRequest != null)
		{
			OnReciveGuildRequest();
		}
	}

    public delegate void OnReciveGuildRequesCancleDelegate();
    public event OnReciveGuildRequesCancleDelegate OnReciveGuildRequestCancle;
    public void OnReciveGuildRequestCancleAction()
    {
        if (OnReciveGuildRequestCancle != null)
        {
            OnReciveGuildRequestCancle();
        }
    }

	public delegate void OnReciveGuildExitDelegate();
	/// <summary>
	/// This event uses OnReciveGuildExitDelegate and is raised by OnReciveGuildRequestExitAction.
	/// </summary>
	public event OnReciveGuildExitDelegate OnReciveGuildRequestExit;
	public void OnReciveGuildRequestExitAction()
	{
		if(OnReciveGuildRequestExit != null)
		{
			OnReciveGuildRequestExit();
		}
	}


	public delegate void OnReciveGuildMarkLevelUpDelegate();
	public event OnReciveGuildMarkLevelUpDelegate OnReciveGuildMarkLevelUp;
	public void OnReciveGuildMarkLevelUpAction()
	{
		if(OnReciveGuildMarkLevelUp != null)
		{
			OnReciveGuildMarkLevelUp();
		}
	}

	public delegate void OnReciveGuildResearchDelegate();
	public event OnReciveGuildResearchDelegate OnReciveGuildResearch;
	/// <summary>
	/// Raises OnReciveGuildResearch even though the method's own name lacks the Recive prefix.
	/// </summary>
	public void OnGuildResearchAction()
	{
		if(OnReciveGuildResearch != null)
		{
			OnReciveGuildResearch();
		}
	}



    public delegate void OnReciveSucessGuildTechDonationDelegate();
    public event OnReciveSucessGuildTechDonationDelegate OnReciveSucessGuildTechDonation;
    /// <summary>
    /// Raises OnReciveSucessGuildTechDonation; the event and method names differ only by the Recive
    /// prefix.
    /// </summary>
    public void OnSucessGuildTechDonationAction()
    {
        if (OnReciveSucessGuildTechDonation != null)
        {
            OnReciveSucessGuildTechDonation();
        }
    }


    public delegate void OnReciveGuildInforDonationDelegate();
    /// <summary>
    /// Declared with OnReciveGuildInforDonationDelegate, a parameterless type, so handlers receive
    /// no arguments.
    /// </summary>
    public event OnReciveGuildInforDonationDelegate OnReciveGuildInfor;
    public void OnReciveGuildInforAction()
    {
        if (OnReciveGuildInfor != null)
        {
            OnReciveGuildInfor();
        }
    }

    public delegate void OnReciveGuildBannedDelegate();
    public event OnReciveGuildBannedDelegate OnReciveGuildBanned;
    public void OnReciveGuildBannedAction()
    {
        if (OnReciveGuildBanned != null)
        {
            OnReciveGuildBanned();
        }
    }

    public delegate void OnReciveGuildJoinAcceptDelegate();
    public event OnReciveGuildJoinAcceptDelegate OnReciveGuildJoinAccept;
    public void OnReciveGuildJoinAcceptAction()
    {
        if (OnReciveGuildJoinAccept != null)
        {
            OnReciveGuildJoinAccept();
        }
    }

    public delegate void OnReciveGuildJoinRefuseDelegate();
    public event OnReciveGuildJoinRefuseDelegate OnReciveGuildJoinRefuse;
    public void OnReciveGuildJoinRefuseAction()
    {
        if (OnReciveGuildJoinRefuse != null)
        {
            OnReciveGuildJoinRefuse();
        }
    }



    public delegate void OnReciveGuildNoticeInfoDelegate();
    public event OnReciveGuildNoticeInfoDelegate OnReciveGuildNoticeInfo;
    public void OnReciveGuildNoticeInfoAction()
    {
        if (OnReciveGuildNoticeInfo != null)
        {
            OnReciveGuildNoticeInfo();
        }
    }


    public delegate void OnReciveGuildNoticeUpdateDelegate();
    public event OnReciveGuildNoticeUpdateDelegate OnReciveGuildNoticeUpdate;
    public void OnReciveGuildNoticeUpdateAction()
    {
        if (OnReciveGuildNoticeUpdate != null)
        {
            OnReciveGuildNoticeUpdate();
        }
    }


    public delegate void OnReciveGuildListUpdateDelegate();
    public event OnReciveGuildListUpdateDelegate OnReciveGuildListUpdate;
    /// <summary>
    /// Raises OnReciveGuildListUpdate, which is a separate event from OnReciveGuildList;
    /// subscribing to one does not hear the other.
    /// </summary>
    public void OnReciveGuildListUpdateAction()
    {
        if (OnReciveGuildListUpdate != null)
        {
            OnReciveGuildListUpdate();
        }
    }

}
