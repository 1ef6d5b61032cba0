/*
 * Drives a popup whose OK button quits the application, wiring every BoxCollider under its Button
 * child to one click handler that picks its action by the clicked object's name. Each time the
 * popup is shown it passes its labels to GameDataManager.SetLang and restarts its sprite
 * animation. isStartPanel, set through SetType, decides whether confirming also disconnects the
 * network client and unbinds the billing service before quitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndMsgPopup : MonoBehaviour
{
	public bool isStartPanel = false;


	tk2dSpriteAnimator tsa = null;

	void Awake()
	{
		BoxCollider[] boxs = transform.Find("Button").GetComponentsInChildren<BoxCollider>();
		foreach(var box in boxs)
		{
			UIEventListener.Get(box.gameObject).onClick += OnClickEvent;
		}
		tsa = transform.GetComponentInChildren<tk2dSpriteAnimator>();
	}

	void OnDestroy()
	{
		BoxCollider[] boxs = transform.Find("Button").GetComponentsInChildren<BoxCollider>();
		foreach( BoxCollider box in boxs )
		{
			UIEventListener.Get( box.gameObject ).onClick -= OnClickEvent;
		}
	}

	void OnEnable()
	{
		// Stopping before playing makes the animation start from the beginning each time the popup
		// reappears.
		tsa.Stop();
		GameDataManager.GetInstance().SetLang(transform.GetComponentsInChildren<UILabel>());
		tsa.Play();
	}


	public void SetType( bool flg )
	{
		isStartPanel = flg;
	}

	void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1, false );
	
		if( go.name == "Okbtn" )
		{
			if( isStartPanel == false )
			{
				if( NetWorkManager.GetInstance.smartFox != null )
				{
					if( NetWorkManager.GetInstance.smartFox.IsConnected == true )
					{
						NetWorkManager.GetInstance.smartFox.Disconnect();
					}
					// The reference is cleared whether or not it was still connected.
					NetWorkManager.GetInstance.smartFox = null;
				}
			}
			StartCoroutine( endChk() );
		}
		else if( go.name == "CancelBtn" )
		{
			UIEventDispatcher.GetInstance().endPopOpened = false;
			gameObject.SetActive(false);
		}
		else if( go.name == "CallShop" )
		{
			Application.OpenURL(Config.CallShopURL_popup);
		}
	}


	IEnumerator endChk()
	{
		yield return new WaitForSeconds( 0.5f ); 
		if( isStartPanel == false )
		{
			GoogleIAB.unbindService();
		}
		Application.Quit();
	}

}//end of class
