/*
 * Counts down temporary items and deletes the ones that have run out. Each fixed step fetches the
 * temporary item list. When more than a second has passed since the last tick, every item's
 * RemainTime drops by one; on other steps, items at zero or below are deleted by owner item ID.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;

public class TempItemTimerController : MonoBehaviour
{
		static TempItemTimerController _Instance;

		float _timeA;

		public static TempItemTimerController GetInstance ()
		{
				if (_Instance == null) {
						_Instance = new GameObject ("TempItemTimerController").AddComponent (typeof(TempItemTimerController)) as TempItemTimerController;		
				}
				return _Instance;
		}

		void Awake ()
		{		
				_timeA = Time.time;
		}

		void FixedUpdate ()
		{
				List<VoUdItem> atltemDatas = UserDataManager.GetInstance ().Item.GetTempItemData ();
				
				if (atltemDatas == null)
						return;
				
				if (atltemDatas.Count == 0)
						return;
				
				if (Time.time - _timeA > 1.0f) {
						foreach (VoUdItem vo in atltemDatas) {
								vo.RemainTime--;	
						}	
						_timeA = Time.time;
				} else {
						// The loop runs from the end of the list toward the start.
						for (int i=atltemDatas.Count -1 ; i>=0; i--) {
								VoUdItem vo = atltemDatas [i];
								if (vo.RemainTime <= 0) {
										UserDataManager.GetInstance ().Item.DeleteItem (vo.GetOwnerItemID ());
								}
						}
				}

		}
}
