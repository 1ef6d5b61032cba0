/*
 * Declares a Unity MonoBehaviour with no fields and empty Start and Update methods.
 */
using UnityEngine;

public class VoGdShipWorkerExp : MonoBehaviour
{
	void Start () {
	
	}
	
	void Update () {
	
	}
}
