using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// An empty MonoBehaviour; it sends nothing.
/// </summary>
public class NetsendTraining : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
