/*
 * The player's quests as a list of entries, each keyed by its quest table idx. AddQuest inserts or
 * updates, GetQuest finds, and DeleteQuest removes by that idx.
 */
using UnityEngine;
using System.Collections.Generic;

using Model.GameData.vo;
using Model.UserData.vo;

namespace Model.UserData.vo
{
	public class VoUdQuest
	{
		public List<VoUdQuestObject> _questList;
		
		
		public VoUdQuest()
		{
			_questList = new List<VoUdQuestObject>();
		}

		public void AddQuest(int equestid, bool _IsComplete)
		{
			VoGdQuest eobj = GameDataManager.GetInstance().GetEQuest(equestid);
			// Ids with no quest table row are ignored; an id already listed only gets IsComplete
			// updated, so the list holds no duplicates.
			if (eobj == null) return;
						
			foreach (VoUdQuestObject item in _questList)
			{
					if (item.eobj.idx ==  equestid)
					{
						item.IsComplete = _IsComplete;
						return;
					}
			}	
			_questList.Add(new VoUdQuestObject(eobj, _IsComplete));
		}

		public VoUdQuestObject GetQuest( int equestid )
		{
			foreach (VoUdQuestObject item in _questList)
			{
				if (item.eobj.idx == equestid)
				{
					return item;
				}
			}
			return null;
		}

		public void DeleteQuest( int equestid )
		{
			// Scans from the end and removes only the first match it meets.
			for (int i = _questList.Count - 1; i >= 0; --i)
			{
				if (_questList[i].eobj.idx == equestid)
				{
					_questList.RemoveAt(i);
					break;
				}
			}
		}
	};
}
