/*
 * Shows a loading bar while the "city" scene loads asynchronously. Awake builds the bar under this
 * object and hides it. LoadingStart shows the bar and starts the load coroutine. Update then
 * copies the operation's progress into the slider and label until progress reaches 1.
 */
using UnityEngine;
using System.Collections;

public class StartLoading : MonoBehaviour
{
	AsyncOperation ap;
	
	UISlider _slider;
	GameObject _loadingGage;
	UILabel _lb_msg;
	
	bool _isSceneLoading = false;
	bool _isGameDataLoading = false;
	
	void Awake () {
		
		_isSceneLoading = false;
		_isGameDataLoading = false;
		
		_loadingGage = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Popup/SysPopup/LodingBar"));
		_loadingGage.transform.parent = gameObject.transform;
		_loadingGage.transform.localScale = new Vector3(1, 1, 1);
		_loadingGage.transform.localPosition = new Vector3(-36, -121, -1);
		
		_slider = _loadingGage.GetComponentInChildren<UISlider>();
		
		_lb_msg = gameObject.GetComponentInChildren<UILabel>();
		
		_loadingGage.SetActive(false);
	}
	
	void Start () {
	}
	
	#region GameData Loading
	public void LoadingStart() {
		
		_loadingGage.SetActive(true);
		
		// Update reads ap only while this flag is set. The coroutine runs to its first yield
		// inside StartCoroutine, so ap is already assigned by the next Update.
		_isSceneLoading = true;
		StartCoroutine(ResLoad());
	}
	
	public IEnumerator ResLoad() {
		
		ap = Application.LoadLevelAsync("city");
		
		yield return ap;
	}
	#endregion
	
	void Update () {
		
		if(_isSceneLoading)
		{
			if(ap == null)
				return;
			
			_slider.sliderValue = ap.progress;
			_lb_msg.text = string.Concat(GameDataManager.GetInstance().GetLang("Alarm_message_6"), ap.progress * 100.0f, "%");
			
			if(ap.progress == 1)
			{
				_lb_msg.text = string.Concat(100, "%");
				
				_isSceneLoading = false;
			}
		}
	}
}
