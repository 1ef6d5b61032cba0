/*
 * Nickname creation screen. Hero buttons set the chosen hero type, and the nickname is read from
 * lbNickName on every click. btnCheck sends the nickname to ChannelSelect.ChkNick, and btnCreate
 * sends it to ChannelSelect.CNick together with the hero type held in UserDataManager. BackBtn
 * returns to channel selection through ScreenChange.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Util;

public class VCreateName : MonoBehaviour
{
	private UILabel[] _lbs;
	private UIImageButton[] _imgBtns;
	private UISprite _spHero;
	
	private string _strNick;
	
	private string _strERROR_320013_5;

	void Awake ()
	{
		_lbs = gameObject.GetComponentsInChildren <UILabel> ();
		_imgBtns = gameObject.GetComponentsInChildren <UIImageButton> ();
		_spHero = transform.Find ("spHero").GetComponent<UISprite> ();
		
		GameDataManager.GetInstance ().SetLang (_lbs);
	}
	
	void Start ()
	{
		_strNick = string.Empty;
		
		_strERROR_320013_5 = GameDataManager.GetInstance ().GetLang ("ERROR_320013_5");
		
		// Hero 1 is chosen at start, so SelectHeroType holds a value even if btnCreate is pressed
		// before any hero button.
		SetHero (1);
		
		AddEvent ();
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}
	
	private void AddEvent ()
	{
		foreach (UIImageButton imgBtn in _imgBtns) {
			UIEventListener.Get (imgBtn.gameObject).onClick += OnClickEvent;
		}
	}
	
	private void SetHero (int htype)
	{
		UserDataManager.GetInstance().SelectHeroType = htype;
		
		if (htype == 1) // ARES
			_spHero.spriteName = "Hero_397";
		else if (htype == 2) // ELEN
			_spHero.spriteName = "Hero_398";
		else if (htype == 3) // DIANA
			_spHero.spriteName = "Hero_400";
		else if (htype == 4) // GUY
			_spHero.spriteName = "Hero_396";
	}
	
	private void OnClickEvent (GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		
		// The nickname is trimmed, so a name made only of spaces counts as empty and gets the
		// error popup.
		_strNick = CommonUtil.GetInstance ().GetLabel (_lbs, "lbNickName").text.Trim ();
		
		if (go.name == "BackBtn") {
			GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.ChannelSelect;
		} else if (go.name.StartsWith ("HeroBtn")) {
			// "HeroBtn" is seven characters, so "HeroBtn3" gives 3. A number outside 1 to 4 is
			// still stored in SelectHeroType but changes no sprite.
			SetHero (int.Parse (go.name.Substring (7)));
		} else if (go.name == "btnCheck" || go.name == "btnCreate") {
			if (_strNick == string.Empty) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_5, string.Empty, null);
				return;
			}
			
			// The nickname is stored for both the check and the create request, before either is
			// sent.
			UserDataManager.GetInstance().LoginUserNickName = _strNick;
			
			SFSObject _data = SFSObject.NewInstance ();
			_data.PutUtfString ("nick", _strNick);
			
			if (go.name == "btnCheck") {
				SmartFoxConnection_Login.getInstance ().Send (new ExtensionRequest ("ChannelSelect.ChkNick", _data));
			} else {
				_data.PutInt ("htype", UserDataManager.GetInstance().SelectHeroType);
				SmartFoxConnection_Login.getInstance ().Send (new ExtensionRequest ("ChannelSelect.CNick", _data));
			}
		}
	}
	
	void OnDestroy ()
	{
		_lbs = null;
		_imgBtns = null;
		_spHero = null;
	}
}
