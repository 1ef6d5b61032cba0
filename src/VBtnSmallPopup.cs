using UnityEngine;

/// <summary>
/// Building popup button that opens the large popup of LinkLargePopIndex (0: none).
/// </summary>
public class VBtnSmallPopup : MonoBehaviour
{
	public int LinkLargePopIndex { get; set; }
}
