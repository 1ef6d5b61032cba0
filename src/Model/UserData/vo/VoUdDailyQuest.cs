/*
 * Keeps the player's daily quests as pairs of game-data quest and progress count, matched by the
 * quest's idx. Adding an id that already exists updates the count in place, lookups return the
 * first match or null, and deletion removes one entry.
 */
using System.Collections.Generic;
using Model.GameData.vo;

namespace Model.UserData.vo
{
	public class VoUdDailyQuest
	{
		public List<VoUdDailyQuestObjet> ListQuest;

		public VoUdDailyQuest()
		{
			ListQuest = new List<VoUdDailyQuestObjet>();
		}

		/// <summary>
		/// Ids that GetEQuest cannot find are ignored; an existing entry only has its count
		/// overwritten, so the list holds no duplicate ids.
		/// </summary>
		public void AddDailyQuest(int equestid, int _count)
		{
			if (GameDataManager.GetInstance().GetEQuest(equestid) == null)
				return;
			
			// 이미 저장되어 있는지 확인한다.
			foreach (VoUdDailyQuestObjet pdObj in ListQuest)
			{
				if (pdObj.eobj.idx == equestid)
				{
					// 사실 이미 저장되어 있었다면 기존 데이타를 버리고 다시 저장하도록 되어 있지만 혹시를 위해차단해준다
					pdObj.count= _count;
					
					return;
				}
			}
			ListQuest.Add(new VoUdDailyQuestObjet(equestid,_count));
		}

		public VoUdDailyQuestObjet GetDailyQuest(int equestid)
		{
			foreach (VoUdDailyQuestObjet pdObj in ListQuest)
			{
				if (pdObj.eobj.idx == equestid)
				{
					return pdObj;
				}
			}
			return null;
		}

		/// <summary>
		/// Walks from the end and removes just the last entry with this id, then stops.
		/// </summary>
		public void DeleteDailyQuest(int equestid)
		{
			for (int i = ListQuest.Count - 1; 0 <= i; --i)
			{
				if (ListQuest[i].eobj.idx == equestid)
				{
					ListQuest.RemoveAt(i);
					return;
				}
			}
		}
	}
	public class VoUdDailyQuestObjet
	{
		public VoGdQuest eobj;
		public int count;

		/// <summary>
		/// AddDailyQuest only builds this after GetEQuest returned a quest for equestid, so the
		/// entries it adds have eobj set.
		/// </summary>
		public VoUdDailyQuestObjet(int equestid, int _count)
		{
			eobj = GameDataManager.GetInstance().GetEQuest(equestid);
			count = _count;
		}
	}
}
