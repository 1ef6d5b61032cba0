/*
 * Shows a countdown on a button label: while Data is set, each frame writes RemainTime to the
 * label, formatted by GameTime.ConvertSecToMin.
 */
using UnityEngine;
using Model.UserData;
using Model.UserData.vo;

public class VFastBtn : MonoBehaviour {
    public VoUdWaittingTime Data {
        get {
            return _data;
        }
        set {
            _data = value;
        }
    }
    VoUdWaittingTime _data;

    UILabel _lb;
	// Use this for initialization
	void Start () {
        // _lb is only found here, so SetLabel or SetRemainTime called before Start runs would find
        // no label.
        _lb = gameObject.GetComponentInChildren<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
        if (_data != null) {

            _lb.text = GameTime.GetInstance().ConvertSecToMin(_data.RemainTime);
        }
	}
    public void SetLabel(string str) {
        _lb.text = str;

    }
    /// <summary>
    /// Needs Data to be set first, because it reads _data without a null check.
    /// </summary>
    public void SetRemainTime()
    {
        _lb.text = GameTime.GetInstance().ConvertSecToMin(_data.RemainTime); 
    }
}
