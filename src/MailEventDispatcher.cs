/*
 * Relays mail screen notifications for received and sent lists, reading, sending, deleting and
 * replying through one lazily created shared dispatcher. Code that finishes a mail operation calls
 * the matching ...Action method. That method runs each subscribed handler in subscription order
 * and does nothing when none is attached.
 */
using UnityEngine;


public class MailEventDispatcher
{

    #region Singleton
    private static MailEventDispatcher _instance;


    /// <summary>
    /// Returns the same object on every call after the first, so subscribers and raisers must both
    /// obtain it here.
    /// </summary>
    public static MailEventDispatcher GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MailEventDispatcher();
        }

        return _instance;

    }
    #endregion


	#region 받은 메일리스트 받기
	public delegate void OnReciveMailListDelegate();
	public event OnReciveMailListDelegate OnReciveMailList;
	public void OnReciveMailListAction()
	{
		if(OnReciveMailList != null)
		{
			OnReciveMailList();
		}
	}
	#endregion

	#region 메일 독후확인
	public delegate void OnReadMailDelegate();
	public event OnReadMailDelegate OnReadMail;
	public void OnReadMailAction()
	{
		if(OnReadMail != null)
		{
			OnReadMail();
		}
	}
	#endregion


	#region 보낸 메일리스트 받기
	public delegate void OnSendMailListDelegate();
	public event OnSendMailListDelegate OnSendMailList;
	public void OnSendMailListAction()
	{
		if(OnSendMailList != null)
		{
			OnSendMailList();
		}
	}
	#endregion

	#region 메일 전송 성공
	public delegate void OnSendMailDelegate();
	public event OnSendMailDelegate OnSendMail;
	public void OnSendMailAction()
	{
		if(OnSendMail != null)
		{
			OnSendMail();
		}
	}
	#endregion


	#region 메일 삭제
	public delegate void OnDeleteMailDelegate();
	public event OnDeleteMailDelegate OnDeleteMail;
	public void OnDeleteMailAction()
	{
		if(OnDeleteMail != null)
		{
			OnDeleteMail();
		}
	}
	#endregion


	#region 메일 답장
	public delegate void OnReplayMailDelegate(bool scActive);
	public event OnReplayMailDelegate OnReplayMail;
	/// <summary>
	/// scActive is forwarded unchanged to each handler; this is the only mail event that carries a
	/// value.
	/// </summary>
	public void OnReplayMailAction(bool scActive)
	{
		if(OnReplayMail != null)
		{
			OnReplayMail(scActive);
		}
	}
	#endregion
}
