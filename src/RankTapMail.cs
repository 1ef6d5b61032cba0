/*
 * Keeps this GameObject in the shared UIEventDispatcher PopupList only while it is enabled: it is
 * added on enable without duplicates and removed on disable.
 */
using UnityEngine;
using Model.UserData.vo;

public class RankTapMail : MonoBehaviour
{

    void OnEnable()
    {
        if (!UIEventDispatcher.GetInstance().PopupList.Contains(this.gameObject))
        {
            UIEventDispatcher.GetInstance().PopupList.Add(this.gameObject);

        }

    }

    void OnDisable()
    {
        if (UIEventDispatcher.GetInstance().PopupList.Contains(this.gameObject))
        {
            UIEventDispatcher.GetInstance().PopupList.Remove(this.gameObject);
        }
    }
}
