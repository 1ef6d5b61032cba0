/*
 * Builds the scrollable list of ship buttons inside GODragGrid. Show creates one button per
 * workshop level and Hide destroys them. Each button carries a VBtnShipList holding its level, and
 * a click passes that data to WorkshopEventDispatcher. _arrObj tracks the created buttons so their
 * click handlers can be removed and the objects destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class VListShip : MonoBehaviour{

    public GameObject GODragGrid;

    private UIGrid _grid;
    private UIDraggablePanel _panel;

    private List<GameObject> _arrObj;

	// Use this for initialization
	void Awake ()
    {
        _grid = GODragGrid.GetComponent<UIGrid>();
        _panel = GODragGrid.GetComponent<UIDraggablePanel>();
        _arrObj = new List<GameObject>();
    }
	
    void Start()
    {

    }
    void Update()
    {
	
	}

    void OnDestroy()
    {
        GODragGrid = null;
        _grid = null;
        _panel = null;

        // Must run before _arrObj is set to null, because removeShipObject walks that list.
        removeShipObject();

        _arrObj = null;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        addShipObject();
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        removeShipObject();
        
    }

    public void OnClickScrollObject(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
        WorkshopEventDispatcher.GetInstance().OnClickShipAction(go.GetComponent<VBtnShipList>().GetData());
    }

    private void addShipObject()
    {
        int totalLevel = UserDataManager.GetInstance().WorkShop.GetTotalLevel();
        // Counts down: with a total level of 3, the buttons BtnShipList3, BtnShipList2 and
        // BtnShipList1 are created in that order. A total of 0 or less creates none.
        for (int i = totalLevel; i > 0; --i)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/ShipBtn")) as GameObject;
            Transform t = go.transform;
            t.parent = GODragGrid.transform; ;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = GODragGrid.layer;
            // Setting the grid as radioButtonRoot puts all the ship buttons in one radio group.
            go.GetComponent<UICheckbox>().radioButtonRoot = GODragGrid.transform;
            go.name = "BtnShipList" + i;

            UIEventListener.Get(go).onClick += OnClickScrollObject;
            _arrObj.Add(go);

            VBtnShipList l = go.AddComponent<VBtnShipList>();
            l.SetData(i);
        }
        // Reposition lays out the new children in the grid once all of them are added.
        _grid.Reposition();
    }

    /// <summary>
    /// Unhooks and immediately destroys each tracked button, then empties the list so that a later
    /// Show starts with no buttons.
    /// </summary>
    private void removeShipObject()
    {
        int len = _arrObj.Count;
        for (int i = 0; i < len; ++i)
        {
            UIEventListener.Get(_arrObj[i]).onClick -= OnClickScrollObject;
            DestroyImmediate(_arrObj[i]);
            _arrObj[i] = null;
        }
        _arrObj.Clear();
    }
}
