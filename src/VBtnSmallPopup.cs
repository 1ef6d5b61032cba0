using UnityEngine;

/// <summary>
/// Marks a button of the building popup (btn1..btn3) that opens a large popup. VBuildingPopup sets
/// the large-popup index from the building data (0 when the button is hidden) and, on click,
/// passes it to PopupEventDispatcher.OpenLargePopAction.
/// </summary>
public class VBtnSmallPopup : MonoBehaviour
{
	/// <summary>Large popup index this button opens; 0 means none.</summary>
	public int LinkLargePopIndex { get; set; }
}
