/*
 * Shows a paged, draggable list of workshop ship rooms as buttons built from a prefab under the
 * drag grid. Show subscribes to four shared workshop dispatcher events and requests the current
 * page. Hide and OnDestroy unsubscribe and destroy the buttons. The event handlers read the room
 * list from user data, and addShipObject keeps one button per room, matched by index. Dragging
 * near the end requests the next page until the page count derived from the room count is reached.
 * In the room-create tab, clicking a button asks to join that room.
 */
using Model.UserData.vo;
using System;
using System.Collections.Generic;
using UnityEngine;

public class VListShipRoom : MonoBehaviour
{
	public GameObject GODragGrid;

	private UIGrid _grid;

	private UIDraggablePanel _panel;

	/// <summary>
	/// Button objects created by addShipObject; entry i shows _dataList[i].
	/// </summary>
	private List<GameObject> _arrObj;

	private List<VoUdMakeShipRoom> _dataList;

	/// <summary>
	/// Number of pages, with three rooms per page and never less than 1 once a list has been
	/// received.
	/// </summary>
	private int _maxPage;

	/// <summary>
	/// Zero-based page index; Hide does not reset it, so a later Show requests the page last
	/// reached.
	/// </summary>
	private int _currentPage;

	/// <summary>
	/// Passed to every button's SetData and decides whether clicking it joins the room.
	/// </summary>
	private bool _isJoin;

	private VShipBuildingTab.ShipBuildingTabType _currentType;

	private void Awake()
	{
		this._grid = this.GODragGrid.GetComponent<UIGrid>();
		this._panel = this.GODragGrid.GetComponent<UIDraggablePanel>();
		// Registered in Awake and removed only in OnDestroy, so it stays attached across Show and
		// Hide.
		this._panel.onDragFinished += new UIDraggablePanel.OnDragFinished(this.OnFinised);
		this._arrObj = new List<GameObject>();
		this._currentType = VShipBuildingTab.ShipBuildingTabType.INFO_TAB;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnDestroy()
	{
		this._panel.onDragFinished -= new UIDraggablePanel.OnDragFinished(this.OnFinised);
		this.GODragGrid = null;
		this._grid = null;
		this._panel = null;
		this.removeShipObject();
		this._arrObj = null;
		// The dispatcher is a singleton that outlives this object, so handlers are removed here
		// too in case the object is destroyed while shown; removing a handler that is not attached
		// has no effect.
		WorkshopEventDispatcher.GetInstance().OnReciveShipRoomList -= new WorkshopEventDispatcher.OnReciveShipRoomListDelegate(this.OnReciveList);
		WorkshopEventDispatcher.GetInstance().OnReciveUpdateShipRoomInfo -= new WorkshopEventDispatcher.OnReciveUpdateShipRoomInfoDelegate(this.OnUpdateRoomInfo);
		WorkshopEventDispatcher.GetInstance().OnReciveDeleteShipRoom -= new WorkshopEventDispatcher.OnReciveDeleteShipRoomDelegate(this.OnDeleteRoom);
		WorkshopEventDispatcher.GetInstance().OnReciveAddShipRoom -= new WorkshopEventDispatcher.OnReciveAddShipRoomDelegate(this.OnAddRoom);
	}

	public void Show(VShipBuildingTab.ShipBuildingTabType type, bool isJoin = true)
	{
		base.gameObject.SetActive(true);
		this._currentType = type;
		this._isJoin = isJoin;
		// Handlers are added on every call and removed only by Hide, so each Show should be
		// matched by one Hide before the next Show.
		WorkshopEventDispatcher.GetInstance().OnReciveShipRoomList += new WorkshopEventDispatcher.OnReciveShipRoomListDelegate(this.OnReciveList);
		WorkshopEventDispatcher.GetInstance().OnReciveUpdateShipRoomInfo += new WorkshopEventDispatcher.OnReciveUpdateShipRoomInfoDelegate(this.OnUpdateRoomInfo);
		WorkshopEventDispatcher.GetInstance().OnReciveDeleteShipRoom += new WorkshopEventDispatcher.OnReciveDeleteShipRoomDelegate(this.OnDeleteRoom);
		WorkshopEventDispatcher.GetInstance().OnReciveAddShipRoom += new WorkshopEventDispatcher.OnReciveAddShipRoomDelegate(this.OnAddRoom);
		// The reply arrives through OnReciveList, which builds the buttons.
		SMSendManager.GetInstance().ReqeustMakeShipRoomList(this._currentPage);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
		WorkshopEventDispatcher.GetInstance().OnReciveShipRoomList -= new WorkshopEventDispatcher.OnReciveShipRoomListDelegate(this.OnReciveList);
		WorkshopEventDispatcher.GetInstance().OnReciveUpdateShipRoomInfo -= new WorkshopEventDispatcher.OnReciveUpdateShipRoomInfoDelegate(this.OnUpdateRoomInfo);
		WorkshopEventDispatcher.GetInstance().OnReciveDeleteShipRoom -= new WorkshopEventDispatcher.OnReciveDeleteShipRoomDelegate(this.OnDeleteRoom);
		WorkshopEventDispatcher.GetInstance().OnReciveAddShipRoom -= new WorkshopEventDispatcher.OnReciveAddShipRoomDelegate(this.OnAddRoom);
		// Buttons are destroyed on hide, so the next list event rebuilds them from the data.
		this.removeShipObject();
	}

	public void OnFinised()
	{
		// The drag counts as reaching the end once the grid has moved within 330 units of the
		// panel's content height.
		// _currentPage is zero-based, so with _maxPage 2 only page 1 is fetched after page 0.
		if (this.GODragGrid.transform.localPosition.y > this._panel.bounds.size.y - 330f && this._currentPage + 1 < this._maxPage)
		{
			this._currentPage++;
			SMSendManager.GetInstance().ReqeustMakeShipRoomList(this._currentPage);
		}
	}

	public void OnReciveList()
	{
		this._maxPage = UserDataManager.GetInstance().WorkShop.GetRoomCount();
		// For example, 7 rooms give ceil(7/3) = 3 pages; 0 rooms give 1 page, so OnFinised never
		// asks for another.
		this._maxPage = ((this._maxPage == 0) ? 1 : ((int)Math.Ceiling((double)((float)this._maxPage / 3f))));
		this.addShipObject();
	}

	public void OnAddRoom()
	{
		// In the info tab an added room leaves the buttons unchanged.
		if (this._currentType != VShipBuildingTab.ShipBuildingTabType.INFO_TAB)
		{
			this.addShipObject();
		}
	}

	public void OnDeleteRoom()
	{
		// Destroying every button first makes addShipObject create one fresh button per remaining
		// room, starting at index 0.
		this.removeShipObject();
		this.addShipObject();
	}

	public void OnUpdateRoomInfo()
	{
		int num = 0;
		// Buttons are refreshed in place only when their count equals the new room count;
		// otherwise only _dataList is replaced.
		if (this._dataList != null)
		{
			num = this._arrObj.Count;
		}
		this._dataList = UserDataManager.GetInstance().WorkShop.GetRoomList();
		if (num == this._dataList.Count)
		{
			for (int i = 0; i < this._arrObj.Count; i++)
			{
				if (this._arrObj[i].GetComponent<VBtnShipRoomList>() != null)
				{
					this._arrObj[i].GetComponent<VBtnShipRoomList>().SetData(this._dataList[i], this._isJoin);
				}
			}
		}
	}

	public void OnClickScrollObject(GameObject go)
	{
		// Clicks outside the room-create tab do nothing.
		if (this._currentType == VShipBuildingTab.ShipBuildingTabType.ROOM_CREATE_TAB)
		{
			if (go.GetComponent<VBtnShipRoomList>().GetData() != null && go.GetComponent<VBtnShipRoomList>().IsJoin())
			{
				SMSendManager.GetInstance().ReqeustJoinMakeShipRoom(go.GetComponent<VBtnShipRoomList>().GetData().RoomID);
			}
			else
			{
				// Shown when the button has no room data or is not joinable.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_440509"), string.Empty, null);
			}
		}
	}

	/// <summary>
	/// Reuses existing buttons by index and only creates buttons for rooms past the current count;
	/// a shorter list is rebuilt.
	/// </summary>
	private void addShipObject()
	{
		// Number of buttons before this refresh; new buttons are created for the rooms past this
		// index.
		int count = this._arrObj.Count;
		this._dataList = UserDataManager.GetInstance().WorkShop.GetRoomList();
		if (count == this._dataList.Count)
		{
			for (int k = 0; k < this._arrObj.Count; k++)
			{
				if (this._arrObj[k].GetComponent<VBtnShipRoomList>() != null)
				{
					this._arrObj[k].GetComponent<VBtnShipRoomList>().SetData(this._dataList[k], this._isJoin);
				}
			}
		}
		else
		{
			// For example, 5 buttons and 3 rooms: all 5 are destroyed, count becomes 0, the
			// refresh loop below has nothing to refresh, and 3 new buttons are created.
			if (this._dataList.Count < count)
			{
				this.removeShipObject();
				count = 0;
			}
			// For example, 3 buttons and 5 rooms: buttons 0 to 2 get rooms 0 to 2, then
			// BtnShipRoomList3 and BtnShipRoomList4 are created for rooms 3 and 4.
			for (int i = 0; i < this._arrObj.Count; i++)
			{
				if (this._arrObj[i].GetComponent<VBtnShipRoomList>() != null)
				{
					this._arrObj[i].GetComponent<VBtnShipRoomList>().SetData(this._dataList[i], this._isJoin);
				}
			}
			for (int j = 0; j < this._dataList.Count - count; j++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/JointBtn")) as GameObject;
				Transform transform = gameObject.transform;
				// The local transform is reset after parenting so the grid alone decides where the
				// button sits.
				transform.parent = this.GODragGrid.transform;
				transform.localPosition = Vector3.zero;
				transform.localRotation = Quaternion.identity;
				transform.localScale = Vector3.one;
				// Puts the button on the grid's layer, the same layer as the rest of the list.
				gameObject.layer = this.GODragGrid.layer;
				gameObject.name = "BtnShipRoomList" + (count + j);
				UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickScrollObject);
				this._arrObj.Add(gameObject);
				VBtnShipRoomList vBtnShipRoomList = gameObject.AddComponent<VBtnShipRoomList>();
				vBtnShipRoomList.SetData(this._dataList[count + j], this._isJoin);
			}
			// Resets the scroll position and lays the grid out again so the new buttons line up
			// with the old ones.
			this._panel.ResetPosition();
			this._grid.Reposition();
		}
	}

	private void removeShipObject()
	{
		// The count is cached before the loop, and each button's click handler is removed before
		// the button is destroyed.
		for (int i = this._arrObj.Count, j = 0; j < i; j++)
		{
			UIEventListener.Get(this._arrObj[j]).onClick -= new UIEventListener.VoidDelegate(this.OnClickScrollObject);
			UnityEngine.Object.DestroyImmediate(this._arrObj[j]);
			this._arrObj[j] = null;
		}
		this._arrObj.Clear();
	}
}
