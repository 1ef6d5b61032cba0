/*
 * Plays a step-by-step cartoon of building a ship and its trade result, driven by a
 * BuildingShipData record. StartAnimation resets the view and calls step1. Each step sets
 * _currentStep and _nextStep, then plays a clip. When the clip ends, through a tk2d completion
 * callback or a timed Invoke, showLabel writes text for the step that finished and showAnimation
 * dispatches on _nextStep. A value of 7 waits two seconds before CompleteAnimation hides the view,
 * and a background click calls it at once. Awake must run before StartAnimation because the labels
 * and object array are built there.
 */
using UnityEngine;
using Util;

public class VAnimationBuildingShip : MonoBehaviour {

    UILabel[] _lbs;
    BuildingShipData _data;
    /// <summary>
    /// Step codes differ from method names: step1, step2 and step3 set 1, 2 and 3, step3_1 sets 4,
    /// step4 sets 5 and step5 sets 6; showLabel reads this value.
    /// </summary>
    int _currentStep;
    /// <summary>
    /// showAnimation maps 1 to 3 onto step1 to step3, 4 to step3_1, 5 to step4, 6 to step5 and 7 to
    /// endAnimation.
    /// </summary>
    int _nextStep;
    public GameObject HammerGO;
    public GameObject ShipGO;
    public GameObject Step2GO;
    public GameObject GetShipGO;
    public GameObject HorseGO;
    public GameObject BagGO;
    public GameObject PlunderGO;
    public GameObject Step4GO;
    public GameObject GoldGO;
    public GameObject BigGoldGO;

    UILabel _txtStep1;
    UILabel _txtStep1_2;
    UILabel _txtStep2;
    UILabel _txtStep2_2;
    UILabel _txtStep3;
    UILabel _txtStep4;

    /// <summary>
    /// The nine objects that StartAnimation hides and that CompleteAnimation and OnDestroy unhook;
    /// Step2GO is not in it, so those loops never touch it.
    /// </summary>
    GameObject[] _arrGO;

    // Use this for initialization
    void Awake()
    {
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        // Each label is found among the child UILabels by its key.
        _txtStep1 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_CARTOON_EXP");
        _txtStep1_2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_CARTOON_FAILURE");
        _txtStep2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_CARTOON_CD");
        _txtStep2_2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_CARTOON_AWARD_NUM");
        _txtStep3 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_CARTOON_TIMES");
        _txtStep4 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_CARTOON_MONEY");


        _arrGO = new GameObject[9];
        _arrGO[0] = HammerGO;
        _arrGO[1] = ShipGO;
        _arrGO[2] = GetShipGO;
        _arrGO[3] = HorseGO;
        _arrGO[4] = BagGO;
        _arrGO[5] = PlunderGO;
        _arrGO[6] = Step4GO;
        _arrGO[7] = GoldGO;
        _arrGO[8] = BigGoldGO;
    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnDestroy() {
        _lbs = null;
        _txtStep1 = null;
        _txtStep1_2 = null;
        _txtStep2 = null;
        _txtStep2_2 = null;
        _txtStep3 = null;
        _txtStep4 = null;

        // Every entry is reactivated and its completion handler removed before the reference is
        // dropped.
        for (int i = 0; i < 9; i++ ) {
            _arrGO[i].SetActive(true);
            tk2dAnimatedSprite sprite = _arrGO[i].GetComponent<tk2dAnimatedSprite>();
            if(sprite != null) {
                sprite.animationCompleteDelegate -= OnCompleteAnimation;
            }
            _arrGO[i] = null;
        }
        _arrGO = null;
    }

    public void OnClickBackGroud(GameObject go)
    {
        CompleteAnimation();
    }

    public void StartAnimation(BuildingShipData  data)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.ALARM_2, false);
        gameObject.SetActive(true);
        // Subscribing here and unsubscribing in CompleteAnimation lets a tap skip the rest of the
        // cartoon.
        UIEventListener.Get(gameObject).onClick += OnClickBackGroud;

        // Hides all nine so each step shows only what it activates itself.
        for (int i = 0; i < 9; i++ )
        {
            _arrGO[i].SetActive(false);
        }

        _data = data;

        _txtStep1.text = string.Empty;
        _txtStep1_2.text = string.Empty;
        _txtStep2.text = string.Empty;
        _txtStep2_2.text = string.Empty;

        _txtStep3.text = string.Empty;
        _txtStep4.text = string.Empty;

        step1();
    }

    public void Hide()
    {
        // Unlike CompleteAnimation, this leaves the click handler, pending timers and completion
        // callbacks in place.
        gameObject.SetActive(false);
    }
    void showAnimation()
    {
        switch (_nextStep)
        {
            case 1:   step1();     break;
            case 2:   step2();     break;
            case 3:   step3();     break;
            case 4:   step3_1();   break;
            case 5:   step4();     break;
            case 6:   step5();     break;
            case 7:   endAnimation(); break;
            default: break;
        }
    }

    public void OnCompleteAnimation(tk2dAnimatedSprite sprite, int clipId)
    {
        // The handler removes itself from the sprite that just finished, so each subscription
        // advances the sequence once; steps that reuse a sprite add it again.
        sprite.animationCompleteDelegate -= OnCompleteAnimation;
        // A _nextStep of 2 means step1's ship clip has ended, so the hammer started there is
        // stopped before step2.
        if (_nextStep == 2)
        {
            HammerGO.GetComponent<tk2dAnimatedSprite>().Stop();
        }

        // Text for the finished step appears first, then the next step starts.
        showLabel();
        showAnimation();
    }

    void showLabel()
    {
        switch (_currentStep)
        {
            // Zero ships shows the failure text; otherwise the experience text appears only when
            // addexp is above 1, so addexp 1 shows nothing.
            case 1:
                if(_data.shipcount == 0)
                {
                    //실패
                    _txtStep1_2.text = GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_FAILURE");
                }
                else if(_data.addexp  > 1)
                {
                    //획득한 경험치
                    _txtStep1.text = GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_EXP");
                }
                break;
            case 2:
                if(_data.reducetime > 0)
                {
                    //쿨타임 감소
                    _txtStep2.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_CD"), _data.reducetime);
                }
                if (_data.shipcount > 0)
                {
                    //배획득 갯수
                    _txtStep2_2.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_AWARD_NUM"),_data.shipcount);
                }
                break;
            case 3:
                // isocean 1 builds up to three lines: the base text, a line when bigship is 2, and
                // a line when addcount is above 0. isocean -1 shows the robbery text, and any
                // other value leaves the label empty.
                if(_data.isocean == 1)
                {
                    //교역성공
                    _txtStep3.text = GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_SEA");
                    //대선박
                    if(_data.bigship == 2)
                    {
                        _txtStep3.text = _txtStep3.text + "\n" + GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_CRITICAL");
                    }
                    //추가 교역 횟수
                    if(_data.addcount > 0)
                    {
                        _txtStep3.text = _txtStep3.text + "\n" + GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_TIMES");
                    }
                }
                else if (_data.isocean == -1)
                {
                    //마을털이
                    _txtStep3.text = GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_ROB");
                }
                break;
            // Steps 4 to 6 add no text here; step5 fills the money label itself.
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
        }
    }
    //망치질 & 배
    void step1()
    {
        HammerGO.SetActive(true);
        ShipGO.SetActive(true);

        HammerGO.GetComponent<tk2dAnimatedSprite>().Play();

        _currentStep = 1;
        // Only shipcount 0, 1 or 2 picks a clip and a next step; 0 jumps straight to 7, ending
        // after the failure clip.
        if(_data.shipcount == 0)
        {
            ShipGO.GetComponent<tk2dAnimatedSprite>().Play("ShipFail");
            _nextStep = 7;
        }
        else if (_data.shipcount == 1)
        {
            ShipGO.GetComponent<tk2dAnimatedSprite>().Play("ShipMake");
            _nextStep = 2;
        }
        else if (_data.shipcount == 2)
        {
            ShipGO.GetComponent<tk2dAnimatedSprite>().Play("ShipMake2");
            _nextStep = 2;
        }
        // ShipGO's completion callback moves the sequence on to step2 or to the end.
        ShipGO.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate += OnCompleteAnimation;
    }
    //배완성 & 성공 빵빠레
    void step2()
    {
        _currentStep = 2;
        Step2GO.SetActive(true);
        GetShipGO.SetActive(true);

        Step2GO.GetComponent<Animation>().Play();
        if (_data.shipcount == 1 )
        {
            GetShipGO.GetComponent<tk2dAnimatedSprite>().Play("MadeShip");
            _nextStep = 3;
        }
        else if (_data.shipcount == 2)
        {
            GetShipGO.GetComponent<tk2dAnimatedSprite>().Play("MadeShip2");
            _nextStep = 3;
        }

        // Step2GO uses a legacy Animation rather than a tk2d sprite, so a timer ends the step at
        // the clip "ShipAni1" length plus one second. For example, a 2.5 s clip calls
        // CompleteStep2 after 3.5 s.
        Invoke("CompleteStep2", Step2GO.GetComponent<Animation>()["ShipAni1"].length+1);
    }

    public void CompleteStep2()
    {
        // _currentStep is 2 here, so the cooldown and ship count labels appear before step3
        // starts.
        showLabel();
        showAnimation();
        Step2GO.GetComponent<Animation>().Stop();
    }

    //말
    void step3()
    {
        _currentStep = 3;
        HorseGO.SetActive(true);
        // A positive x scale here and -300 in step3_1 mirror the same TradeShip clip, so the horse
        // crosses one way and then back.
        HorseGO.transform.localScale = new Vector3(300, 300, 1);
        _nextStep = 4;
        HorseGO.GetComponent<tk2dAnimatedSprite>().Play("TradeShip");
        // When this clip ends, showLabel writes the step 3 trade or robbery text and step3_1
        // follows.
        HorseGO.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate += OnCompleteAnimation;
    }

    void step3_1()
    {
        _currentStep = 4;
        HorseGO.transform.localScale = new Vector3(-300, 300, 1);
        HorseGO.GetComponent<tk2dAnimatedSprite>().Play("TradeShip");
        HorseGO.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate += OnCompleteAnimation;

        BagGO.SetActive(true);
        BagGO.GetComponent<tk2dAnimatedSprite>().Play("bag");

        // Plunder (isocean -1) ends after this pass; otherwise steps 5 and 6 show the money.
        if (_data.isocean == -1)
        {
            PlunderGO.SetActive(true);
            PlunderGO.GetComponent<tk2dAnimatedSprite>().Play("Plunder");
            _nextStep = 7;
        }
        else
        {
            _nextStep = 5;
        }
    }

    void CompleteStep3()
    {
        HorseGO.GetComponent<tk2dAnimatedSprite>().StopAndResetFrame();
    }

    //돈주머니떨어짐
    void step4()
    {
        _currentStep = 5;
        _nextStep = 6;
        
        Step4GO.SetActive(true);

        Step4GO.GetComponent<Animation>().Play();
        // Timed like step2, using the clip "ShipAni2" length plus one second.
        Invoke("CompleteStep4", Step4GO.GetComponent<Animation>()["ShipAni2"].length + 1);
    }
    public void CompleteStep4()
    {
        showLabel();
        showAnimation();
        Step4GO.GetComponent<Animation>().Stop();
    }

    //돈통통함
    void step5()
    {
        _currentStep = 6;
        _nextStep = 7;
        // Any one condition is enough. For example, isocean 0, bigship 0 and shipcount 2 still
        // show BigGoldGO.
        if (_data.isocean == 1 || _data.bigship == 1 || _data.shipcount == 2 )
        {
            BigGoldGO.SetActive(true);
        }
        else
        {
            GoldGO.SetActive(true);
        }

        _txtStep4.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_MONEY"), _data.receivecoin);
        // showLabel adds nothing for step 6 and showAnimation goes straight to endAnimation, so
        // the money stays on screen through the two-second delay.
        showLabel();
        showAnimation();
    }

    public void CompleteAnimation()
    {
        // Cancels any pending CompleteStep2, CompleteStep4 or CompleteAnimation timer, so skipping
        // by tap cannot start a later step after the view is hidden.
        CancelInvoke();
        for (int i = 0; i < 9; i++ )
        {
            tk2dAnimatedSprite sprite = _arrGO[i].GetComponent<tk2dAnimatedSprite>();
            if (sprite != null)
            {
                sprite.animationCompleteDelegate -= OnCompleteAnimation;
            }
        }
        // The objects keep their active states; StartAnimation hides them on the next run.
        UIEventListener.Get(gameObject).onClick -= OnClickBackGroud;
        gameObject.SetActive(false);
    }
    void endAnimation()
    {
        // A two-second pause before the view is hidden.
        Invoke("CompleteAnimation", 2);
    }
}
