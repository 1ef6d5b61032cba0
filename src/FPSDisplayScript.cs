/*
 * Unity component that holds frame-rate counters, an NGUI label and a process handle.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour 
{
    float timeA;

    public int fps;
    public int lastFPS;
    public UILabel Lb_Fps;

    System.Diagnostics.Process currentProcess = null;

    void Start () {
    }

    void Update () {
	}
}
