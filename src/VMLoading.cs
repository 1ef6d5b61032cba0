/*
 * Shows a loading indicator that polls every half second until CloseLoading sets its flag, then
 * hides. After 180 seconds of waiting it hides and opens an error popup instead.
 */
using UnityEngine;
using System.Collections;

public class VMLoading : MonoBehaviour
{
    private UISprite        _sp;
    private tk2dAnimatedSprite _ani;

    private bool _isClose = true;
    private float _delayTime = 0.5f;

    /// <summary>
    /// Each pass waits, adds 0.5 to the elapsed time and starts a fresh copy of itself; 360 passes
    /// reach 180.
    /// </summary>
    private IEnumerator loadingDialog(float pastTimes)
    {
        if (pastTimes < 180f)
        {
            if (_isClose)
            {
                gameObject.SetActive(false);
            }

            else
            {
                yield return new WaitForSeconds(_delayTime);
                pastTimes += _delayTime;

                StartCoroutine(loadingDialog(pastTimes));
            }
        }
        else
        {
            gameObject.SetActive(false);
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("Alarm_message_5"), GameDataManager.GetInstance().GetLang("ERROR_TITLE2"), null);
        }
    }

    public void OpenLoading()
    {
        _isClose = false;
        gameObject.SetActive(true);

        // Each call restarts the timer, replacing any polling chain still running.
        StopAllCoroutines();
        StartCoroutine( loadingDialog(0f) );
    }

    public void CloseLoading()
    {
        // Hiding happens on the next poll, up to half a second later.
        _isClose = true;
    }

	public bool IsLoading()
	{
		return !_isClose;
	}
}
