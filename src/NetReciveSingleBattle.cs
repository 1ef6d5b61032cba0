/*
 * Handles single-player battle responses from the server by reading SmartFoxServer ISFSObject
 * payloads keyed by short codes. The values go into the UserDataManager and GameDataManager
 * singletons, and some handlers then raise dispatcher events. Stage clear state arrives as one
 * double per battle city, and SetBattleClearInfo expands each one bit by bit into per-army clear
 * flags. ScBattleResult is the main post-battle path: it records HP, seed, clear state, rewards,
 * new heroes, player counters and awakening gains, and fires the result event only after all of
 * them are stored. TestReceiveBattleData and ReceiveBattleHeroData build a separate BattleUserData
 * from a defender payload.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;
using EventDispatcher;

/// <summary>
/// Declares no fields of its own. Everything it changes lives in the manager singletons, in the UI
/// dispatcher, or in objects passed in or returned.
/// </summary>
public class NetReciveSingleBattle : NetReciveBase {

	public NetReciveSingleBattle ()
	{
		
	}

	/// <summary>
	/// Expects one packed double per city. Indices 0–59 cover regular cities, 60–63 cover cities
	/// 100–103, and index 64 covers city 200.
	/// </summary>
	public void ScBattleClearInfo2 (double[] listbattleclearinfo)
	{
		// Index i maps to city id i+1, so listbattleclearinfo[0] fills city 1 and
		// listbattleclearinfo[59] fills city 60.
		for (int i = 0; i < 60; i++) {
			double battleclearinfo = listbattleclearinfo [i];
			int ebattlecityid = i + 1;
			this.SetBattleClearInfo (battleclearinfo, ebattlecityid);
		}
		//100단위 스테이지 클리어 정보
		if (60 < listbattleclearinfo.Length) {
            // These four entries are read only when the array is longer than 60, and they map in
            // order to city ids 100 through 103.
            this.SetBattleClearInfo(listbattleclearinfo[60], 100);
            this.SetBattleClearInfo(listbattleclearinfo[61], 101);
            this.SetBattleClearInfo(listbattleclearinfo[62], 102);
            this.SetBattleClearInfo(listbattleclearinfo[63], 103);
        }
		// A 65th entry, when present, holds the clear bits for city id 200.
		if (64 < listbattleclearinfo.Length) {
			this.SetBattleClearInfo (listbattleclearinfo [64], 200);//guild
		}
	}

	/// <summary>
	/// Does the same decoding as the array overload, reading the array from key M1, then also
	/// stores the force attack counts sent under M2.
	/// </summary>
	public void ScBattleClearInfo2 (Sfs2X.Entities.Data.ISFSObject isfsobj)
	{

		double[] listbattleclearinfo = isfsobj.GetDoubleArray("M1");

		for (int i = 0; i < 60; i++) {
			double battleclearinfo = listbattleclearinfo [i];
			int ebattlecityid = i + 1;
			this.SetBattleClearInfo (battleclearinfo, ebattlecityid);
		}

		if (60 < listbattleclearinfo.Length) {
			this.SetBattleClearInfo (listbattleclearinfo [60], 100);//100단위 스테이지 클리어 정보
			this.SetBattleClearInfo (listbattleclearinfo [61], 101);//100단위 스테이지 클리어 정보
			this.SetBattleClearInfo (listbattleclearinfo [62], 102);//100단위 스테이지 클리어 정보
			this.SetBattleClearInfo (listbattleclearinfo [63], 103);//100단위 스테이지 클리어 정보
		}
		if (64 < listbattleclearinfo.Length) {
			this.SetBattleClearInfo (listbattleclearinfo [64], 200);//guild
		}

		// M2 arrives as a single UTF string. Turning it into per-army counts is left to
		// SetCaptainArmyForceAttackCount.
		string attackcount = isfsobj.GetUtfString("M2");
		UserDataManager.GetInstance ().BattleInfo.SetCaptainArmyForceAttackCount (attackcount);
	}

	/// <summary>
	/// Turns one packed value into a list of (army id, 0 or 1) entries, one for each army slot in
	/// the city. It asks GameDataManager how many slots the city has and which army id sits in each
	/// slot.
	/// </summary>
	public void SetBattleClearInfo(double clearinfo, int ebattlecityid)
	{
		int maxbattlearmycount = GameDataManager.GetInstance().GetMaxBattleArmyCount (ebattlecityid);

		// The cast to long drops any fraction of the double. Only the first 64 characters of the
		// binary string are used.
		string strBinary = Util.CommonUtil.GetInstance().LongToBinary ((long)clearinfo);
		char[] charBinary = strBinary.ToCharArray (0, 64);

		List<VoUdBattleInfo> voUdBattleInfoList = new List<VoUdBattleInfo> ();

		// Slot 1 reads the last character (index 63), slot 2 the one before it, and so on. If the
		// string ends in "101" and the city has 3 slots, slots 1 and 3 get 1 and slot 2 gets 0.
		int j = 63;
		for (int i = 1; i <= maxbattlearmycount; i ++) 
		{					
			int ebattlearmyid = GameDataManager.GetInstance().GetEBattleArmyID(ebattlecityid, i);

			// Only the character '0' counts as not cleared; any other character is stored as 1.
			if(charBinary[j] == '0')
			{
				voUdBattleInfoList.Add(new VoUdBattleInfo(ebattlearmyid, 0));
			}
			else
			{
				voUdBattleInfoList.Add(new VoUdBattleInfo(ebattlearmyid, 1));
			}
			j--;
		}
		// The whole list for the city is handed over in one call, in slot order.
		UserDataManager.GetInstance().BattleInfo.AddBattleInfoList(ebattlecityid, voUdBattleInfoList);
	}

	/// <summary>
	/// Applies a first-clear reward that arrives separately: S3.S1 names the army, and S5 holds the
	/// reward fields R1–R9.
	/// </summary>
	public void BattleMapClearEvent(Sfs2X.Entities.Data.ISFSObject dt)
	{		
		Sfs2X.Entities.Data.ISFSObject scBattleMapClearData2Obj = dt.GetSFSObject("S3");

		int ebattlearmyid = scBattleMapClearData2Obj.GetInt("S1");

		VoGdBattleArmy voGdBattleArmy = GameDataManager.GetInstance().GetBattleArmyData(ebattlearmyid);

		// The army's own city record decides which name is shown for the R1 reward item.
		VoGdBattleCity voGdBattleCity = GameDataManager.GetInstance().GetBattleCity(voGdBattleArmy.EBattleCityID);

		Sfs2X.Entities.Data.ISFSObject nextfirstclearreward = dt.GetSFSObject("S5");
		
		string nextfirstclearrewarditemname = string.Empty;
		//first
		if (!nextfirstclearreward.IsNull("R1")) 
		{
			// The displayed name comes from the city's EItemTypeID and EItemID, not from the
			// returned item. Type 1 is looked up as a normal item, 2 as a part and 3 as a treasure
			// box; any other type leaves the name empty.
			VoUdItem nextfirstclearrewarditem = SMReceiveManager.GetInstance().AddItem(nextfirstclearreward.GetSFSObject("R1"));
			if (voGdBattleCity.EItemTypeID == 2) 
			{
				nextfirstclearrewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voGdBattleCity.EItemID).Name);
			}
			if (voGdBattleCity.EItemTypeID == 1) 
			{
				nextfirstclearrewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voGdBattleCity.EItemID).Name);
			}
			if (voGdBattleCity.EItemTypeID == 3) 
			{
				nextfirstclearrewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voGdBattleCity.EItemID).Name);
			}
		}
		//awake,colosseum
		if (Config.Update_Awaken) {
			// R5–R7 are the awakening amounts. Each positive amount appends a localized phrase
			// plus a space to the reward text, so the text can build up even when R1 is absent.
			int inc_awaken_a = (int) nextfirstclearreward.GetInt ("R5");
			int inc_awaken_b = (int) nextfirstclearreward.GetInt ("R6");
			int inc_awaken_c = (int) nextfirstclearreward.GetInt ("R7");
			if (inc_awaken_a > 0) {
				nextfirstclearrewarditemname += Util.CommonUtil.GetInstance ().ConvTagMsg (GameDataManager.GetInstance ().GetLang ("Awake_heroItems1"), inc_awaken_a) + " ";
			}
			if (inc_awaken_b > 0) {
				nextfirstclearrewarditemname += Util.CommonUtil.GetInstance ().ConvTagMsg (GameDataManager.GetInstance ().GetLang ("Awake_heroItems2"), inc_awaken_b) + " ";
			}
			if (inc_awaken_c > 0) {
				nextfirstclearrewarditemname += Util.CommonUtil.GetInstance ().ConvTagMsg (GameDataManager.GetInstance ().GetLang ("Awake_heroItems3"), inc_awaken_c) + " ";
			}
			// R2–R4 are passed on as the new awakening counts, separately from the R5–R7 amounts
			// used for display.
			UserDataManager.GetInstance ().Player.UpdateAwakeningCount (nextfirstclearreward.GetInt ("R2"), nextfirstclearreward.GetInt ("R3"), nextfirstclearreward.GetInt ("R4"));
		}


		// Gold text is added only when R8 is present and the colosseum update flag is on. The
		// amount shown is R9, and only when it is positive.
		if (!nextfirstclearreward.IsNull ("R8") && Config.Update_Colosseum) {
			int inc_gold = nextfirstclearreward.GetInt ("R8");
			int totalcount = nextfirstclearreward.GetInt ("R9");
			Debug.Log (totalcount);
			if (totalcount > 0) {
				nextfirstclearrewarditemname += GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_0023_TYPE") + " " + totalcount.ToString();
			}
		}


		//alert clear reward box
		GameDataManager.GetInstance().isNpcAllClaerAlarm = true;
		// Sets the flag and the text that show the reward alert box; any earlier text in this
		// field is overwritten.
		GameDataManager.GetInstance().isNpcAllClaerBonusItemName = nextfirstclearrewarditemname;
	}

	/// <summary>
	/// Processes boss item drops from the result object S3. SI holds the items gained, SDI the item
	/// ids to delete, and SII/SIT/SIC the parallel id, type and count arrays shown in the result
	/// view.
	/// </summary>
	public void ReceiveBattleResultItems(Sfs2X.Entities.Data.ISFSObject dt)
	{
		Sfs2X.Entities.Data.ISFSObject scBattleResultData3Obj = dt.GetSFSObject("S3");
		//boss item
		Sfs2X.Entities.Data.ISFSArray siObj = scBattleResultData3Obj.GetSFSArray("SI");
		double[] siObjDi = scBattleResultData3Obj.GetDoubleArray ("SDI");
		// Each SI entry is registered through SMReceiveManager.AddItem, which returns the item
		// used for the announcement check below.
		for(int i = 0; i < siObj.Size(); i++)
		{
			Sfs2X.Entities.Data.ISFSObject siObjO = siObj.GetSFSObject(i);
			VoUdItem siObjItem = SMReceiveManager.GetInstance().AddItem(siObjO);

			#region 부품 제조 획득 현황 전달 루틴 추가
			// Only parts (type 2) of grade 4 or higher produce a chat placard message; grades 3
			// and below produce none.
			if (siObjItem.EItemTypeID == 2)
			{
				VoGdPartsItem voPartsItem = GameDataManager.GetInstance().GetPartItemData(siObjItem.EItemID);

				if (voPartsItem.EGradeID <= 3)
				{
				}
				else
				{
					string myNickName = UserDataManager.GetInstance().Player.GetNickName();
					if (voPartsItem.IsComposition == 0)
					{
						// Non-composition parts use template 16 with the nickname and part name.
						// Composition parts use template 9, which also fills in the held count and
						// the count needed. Each later qualifying item overwrites getItemMsg, so
						// only the last one's message remains.
						UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", myNickName).Replace("{2}", GameDataManager.GetInstance().GetLang(voPartsItem.Name));
					}
					else if(voPartsItem.IsComposition == 1)
					{
						UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_9").Replace("{1}", myNickName).Replace("{2}", GameDataManager.GetInstance().GetLang(voPartsItem.Name)).Replace("{3}",siObjItem.Count.ToString()).Replace("{4}", voPartsItem.CompositionCount.ToString());
					}
				}
			}
			#endregion
		}

		// Every id in SDI is removed from the item inventory, after the new items have been added.
		foreach (double d in siObjDi)
		{
			UserDataManager.GetInstance().Item.DeleteItem(d);
		}

		//boss item view
		UserDataManager.GetInstance ().BattleResultItemListId = null;
		UserDataManager.GetInstance ().BattleResultItemListType = null;
		UserDataManager.GetInstance ().BattleResultItemListCount = null;

		// The three arrays are replaced together so that index k in each describes the same reward
		// entry.
		UserDataManager.GetInstance ().BattleResultItemListId = scBattleResultData3Obj.GetIntArray ("SII");
		UserDataManager.GetInstance ().BattleResultItemListType = scBattleResultData3Obj.GetIntArray ("SIT");
		UserDataManager.GetInstance ().BattleResultItemListCount = scBattleResultData3Obj.GetIntArray ("SIC");
	}

	/// <summary>
	/// Reads S9–S11 as awakening count changes and passes them straight to UpdateAwakeningCount.
	/// S12–S14 are the per-battle item amounts kept for display.
	/// </summary>
	public void ReceiveAwakeItem(Sfs2X.Entities.Data.ISFSObject dt)
	{
		Sfs2X.Entities.Data.ISFSObject scBattleResultData3Obj = dt.GetSFSObject("S3");
		int incAwakeCountA = scBattleResultData3Obj.GetInt("S9");
		int incAwakeCountB = scBattleResultData3Obj.GetInt("S10");
		int incAwakeCountC = scBattleResultData3Obj.GetInt("S11");

		int awakenItemA = scBattleResultData3Obj.GetInt("S12");
		int awakenItemB = scBattleResultData3Obj.GetInt("S13");
		int awakenItemC = scBattleResultData3Obj.GetInt("S14");

		// All three per-battle values are reset first, so a zero or negative amount from the
		// server leaves 0 rather than a value from an earlier battle.
		UserDataManager.GetInstance().AAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().BAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().CAwakeItemPerBattle = 0;

		if(awakenItemA > 0)
		{
			UserDataManager.GetInstance().AAwakeItemPerBattle = awakenItemA;
		}
		
		if(awakenItemB > 0)
		{
			UserDataManager.GetInstance().BAwakeItemPerBattle = awakenItemB;
		}
		
		if(awakenItemC > 0)
		{
			UserDataManager.GetInstance().CAwakeItemPerBattle = awakenItemC;
		}

		// Unlike ScBattleResult, no difference from the current counts is computed here; the three
		// values are forwarded as they arrive.
		UserDataManager.GetInstance().Player.UpdateAwakeningCount(incAwakeCountA, incAwakeCountB, incAwakeCountC);
	}

	//---------------------------------------- 스페셜 전투	

	public void ScBattleResult (Sfs2X.Entities.Data.ISFSObject dt)
	{
		// S1 carries the fight outcome: B1 battle info, B3 result code, B4 and B5 remaining HP, B6
		// seed and B7 HP state.
		Sfs2X.Entities.Data.ISFSObject sFSObject1 = dt.GetSFSObject("S1");
		Sfs2X.Entities.Data.ISFSObject bBInfosHpObj = sFSObject1.GetSFSObject("B1");
		
		int battleresult = sFSObject1.GetInt("B3");
		UserDataManager.GetInstance ().ResourceBattleIsWin = battleresult;
		
		int attackerhp = sFSObject1.GetInt("B4");
		UserDataManager.GetInstance ().ResourceBattleAttHp = attackerhp;
		
		int defenderhp = sFSObject1.GetInt("B5");
		UserDataManager.GetInstance ().ResourceBattleDefHp = defenderhp;
		
		// The server seed is stored for later use, and the log line below prints it together with
		// both HP values.
		GameDataManager.GetInstance().RandomSeed = sFSObject1.GetInt("B6");

		Debug.Log ("ServReceive ==> RandomSeed : " + GameDataManager.GetInstance ().RandomSeed + ", attHp : " + attackerhp + ", defHp : " + defenderhp);

		Sfs2X.Entities.Data.ISFSObject scBattleHPSObj = sFSObject1.GetSFSObject("B7");
		SMReceiveManager.GetInstance().UpdateHpInfo(scBattleHPSObj);
		// HP3 from the same HP object is also kept separately as IsFullHP.
		GameDataManager.GetInstance().IsFullHP = scBattleHPSObj.GetInt("HP3");
		
		// The battle user data built from B1 replaces whatever BattleInfo held before.
		UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(bBInfosHpObj);
		
		Sfs2X.Entities.Data.ISFSObject scBattleResultData2Obj = dt.GetSFSObject("S2");
		SMReceiveManager.GetInstance().AddWaittingTime(scBattleResultData2Obj);
		
		Sfs2X.Entities.Data.ISFSObject scBattleResultData3Obj = dt.GetSFSObject("S3");
		int ebattlearmyid = scBattleResultData3Obj.GetInt("S1");
		
		VoGdBattleArmy voGdBattleArmy = GameDataManager.GetInstance().GetBattleArmyData(ebattlearmyid);
		
		
		// Army types 3, 7 and 10 with the force attack flag set and an already-cleared army get
		// their force attack count raised by one. This runs before UpdateBattleClear below, so the
		// clear check sees the state from before this result is recorded.
		if(voGdBattleArmy.EBattleArmyTypeID == 3 || voGdBattleArmy.EBattleArmyTypeID == 7 
		|| voGdBattleArmy.EBattleArmyTypeID == 10)
		{	
			if (UserDataManager.GetInstance().BattleInfo.isForceAttack && UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear(ebattlearmyid) == 1)
			{
				int attackcount = (int)UserDataManager.GetInstance().BattleInfo.GetCaptainArmyForceAttackCount()[ebattlearmyid];
				UserDataManager.GetInstance().BattleInfo.GetCaptainArmyForceAttackCount()[ebattlearmyid] = attackcount + 1;
			}
		}
		// Result codes 6 through 10 are treated as a clear and mark the army cleared; army id 478
		// also raises an achievement.
		if (battleresult > 5 && battleresult <= 10)
		{
			UserDataManager.GetInstance().BattleInfo.UpdateBattleClear(ebattlearmyid, 1);
			if (ebattlearmyid == 478)
            {
                GameDataManager.GetInstance().IncAchievement("ACHIEVEMENT_ID_PLACEHOLDER"); 
            }
		}
		else if (ebattlearmyid <= 49)
		{
			// Any other result code for army ids up to 49 sets the tutorial index to 9999, which
			// the Korean comment marks as tutorial end.
			UIEventDispatcher.GetInstance().tutoIdxTemp = 9999;//튜토리얼 종료
		}
		
		
		#region 특별 지역 클리어 보상 체크

		// This is the top-level S5 reward object, handled the same way as in BattleMapClearEvent.
		// The S5 read later from the S3 result object is a different value, the military command.
		if(!dt.IsNull("S5"))
		{

			VoGdBattleCity voGdBattleCity = GameDataManager.GetInstance().GetBattleCity(voGdBattleArmy.EBattleCityID);
			Sfs2X.Entities.Data.ISFSObject nextfirstclearreward = dt.GetSFSObject("S5");
			
			string nextfirstclearrewarditemname = string.Empty;
			//first
			if (!nextfirstclearreward.IsNull("R1")) 
			{
				VoUdItem nextfirstclearrewarditem = SMReceiveManager.GetInstance().AddItem(nextfirstclearreward.GetSFSObject("R1"));
				if (voGdBattleCity.EItemTypeID == 2) 
				{
					nextfirstclearrewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voGdBattleCity.EItemID).Name);
				}
				if (voGdBattleCity.EItemTypeID == 1) 
				{
					nextfirstclearrewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voGdBattleCity.EItemID).Name);
				}
				if (voGdBattleCity.EItemTypeID == 3) 
				{
					nextfirstclearrewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voGdBattleCity.EItemID).Name);
				}
			}
			//awake,colosseum
			if (Config.Update_Awaken) {
				int inc_awaken_a = (int) nextfirstclearreward.GetInt ("R5");
				int inc_awaken_b = (int) nextfirstclearreward.GetInt ("R6");
				int inc_awaken_c = (int) nextfirstclearreward.GetInt ("R7");
				if (inc_awaken_a > 0) {
					nextfirstclearrewarditemname += Util.CommonUtil.GetInstance ().ConvTagMsg (GameDataManager.GetInstance ().GetLang ("Awake_heroItems1"), inc_awaken_a) + " ";
				}
				if (inc_awaken_b > 0) {
					nextfirstclearrewarditemname += Util.CommonUtil.GetInstance ().ConvTagMsg (GameDataManager.GetInstance ().GetLang ("Awake_heroItems2"), inc_awaken_b) + " ";
				}
				if (inc_awaken_c > 0) {
					nextfirstclearrewarditemname += Util.CommonUtil.GetInstance ().ConvTagMsg (GameDataManager.GetInstance ().GetLang ("Awake_heroItems3"), inc_awaken_c) + " ";
				}
				UserDataManager.GetInstance ().Player.UpdateAwakeningCount (nextfirstclearreward.GetInt ("R2"), nextfirstclearreward.GetInt ("R3"), nextfirstclearreward.GetInt ("R4"));
			}


			if (!nextfirstclearreward.IsNull ("R8") && Config.Update_Colosseum) {
				int inc_gold = nextfirstclearreward.GetInt ("R8");
				int totalcount = nextfirstclearreward.GetInt ("R9");
				Debug.Log (totalcount);
				if (totalcount > 0) {
					nextfirstclearrewarditemname += GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_0023_TYPE") + " " + totalcount.ToString();
				}
			}

		
			//alert clear reward box
			GameDataManager.GetInstance().isNpcAllClaerAlarm = true;
			GameDataManager.GetInstance().isNpcAllClaerBonusItemName = nextfirstclearrewarditemname;
		}

		#endregion
		//boss item
		if(!scBattleResultData3Obj.IsNull("SI")) 
		{
			// Boss item handling is the same as in ReceiveBattleResultItems, but runs only when SI
			// is present. When SI is missing, the previous result arrays are left untouched.
			Sfs2X.Entities.Data.ISFSArray siObj = scBattleResultData3Obj.GetSFSArray("SI");
			double[] siObjDi = scBattleResultData3Obj.GetDoubleArray ("SDI");
			for(int i = 0; i < siObj.Size(); i++)
			{
				Sfs2X.Entities.Data.ISFSObject siObjO = siObj.GetSFSObject(i);
				VoUdItem siObjItem = SMReceiveManager.GetInstance().AddItem(siObjO);

				#region 부품 제조 획득 현황 전달 루틴 추가
				if (siObjItem.EItemTypeID == 2)
				{
					string myNickName = UserDataManager.GetInstance().Player.GetNickName();
					VoGdPartsItem voPartsItem = GameDataManager.GetInstance().GetPartItemData(siObjItem.EItemID);

					if (voPartsItem.EGradeID <= 3)
					{
					}
					else
					{
						if (voPartsItem.IsComposition == 0)
						{
							UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", myNickName).Replace("{2}", GameDataManager.GetInstance().GetLang(voPartsItem.Name));
						}
						else if(voPartsItem.IsComposition == 1)
						{
							UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_9").Replace("{1}", myNickName).Replace("{2}", GameDataManager.GetInstance().GetLang(voPartsItem.Name)).Replace("{3}",siObjItem.Count.ToString()).Replace("{4}", voPartsItem.CompositionCount.ToString());
						}
					}
				}
				#endregion
			}
		
			foreach (double d in siObjDi)
			{
				UserDataManager.GetInstance().Item.DeleteItem(d);
			}

			//boss item view
			UserDataManager.GetInstance ().BattleResultItemListId = null;
			UserDataManager.GetInstance ().BattleResultItemListType = null;
			UserDataManager.GetInstance ().BattleResultItemListCount = null;

			int[] idArray = scBattleResultData3Obj.GetIntArray ("SII");
			int[] typeArray = scBattleResultData3Obj.GetIntArray ("SIT");
			int[] countArray = scBattleResultData3Obj.GetIntArray ("SIC");

			UserDataManager.GetInstance ().BattleResultItemListId = idArray;
			UserDataManager.GetInstance ().BattleResultItemListType = typeArray;
			UserDataManager.GetInstance ().BattleResultItemListCount = countArray;
		}
		//boss item
		Sfs2X.Entities.Data.ISFSObject snObj = scBattleResultData3Obj.GetSFSObject("S3");
		// A nested S3 inside the result object carries a newly joined hero, which is always added
		// through AddNewHero.
		if(snObj != null) 
		{
			int tutoTemp = UIEventDispatcher.GetInstance().tutoIdxTemp;
			// While the tutorial index is one of the listed values it is kept. Otherwise it
			// becomes 999, which the Korean comment marks as the end of the hero-join event.
			if (tutoTemp == 205 || tutoTemp == 9 || tutoTemp == 6 || tutoTemp == 10 || tutoTemp == 11 ||
				tutoTemp == 20 || tutoTemp == 21 || tutoTemp == 22 || tutoTemp == 23 || tutoTemp == 24 ||
				tutoTemp == 49 || tutoTemp == 50 || tutoTemp == 68 || tutoTemp == 69 || tutoTemp == 87 ||
				tutoTemp == 88 || tutoTemp == 96 || tutoTemp == 97 || 
				tutoTemp == 115 || tutoTemp == 116 || tutoTemp == 134 || tutoTemp == 135 || tutoTemp == 163 ||
				tutoTemp == 164 || tutoTemp == 192 || tutoTemp == 193 || tutoTemp == 211 || tutoTemp == 212 ||
				tutoTemp == 230 || tutoTemp == 231 || tutoTemp == 269 || tutoTemp == 270 || tutoTemp == 288)
			{
			}
			else
			{
				UIEventDispatcher.GetInstance().tutoIdxTemp = 999;//영웅 합류 이벤트 종료
			}
			SMReceiveManager.GetInstance().AddNewHero(snObj);
		}
		
		//exploit
		int exploit = scBattleResultData3Obj.GetInt("S4");
		// S4 to S8 of the result object hold exploit, military command, game buff, daily force
		// battle count and points, each passed to its own Player update.
		UserDataManager.GetInstance().Player.UpdateExploit(exploit);
		
		//military command
		int militaryCmd = scBattleResultData3Obj.GetInt("S5");
		UserDataManager.GetInstance().Player.UpdateMilitaryCommand(militaryCmd);
		
		//gameBuff
		int gameBuff = scBattleResultData3Obj.GetInt("S6");
		UserDataManager.GetInstance().Player.UpdateGameBuff(gameBuff);
		
		int dayForceBattleCount = scBattleResultData3Obj.GetInt("S7");
		UserDataManager.GetInstance().Player.UpdateDayForceBattleCount(dayForceBattleCount);
		
		int point = scBattleResultData3Obj.GetInt("S8");
		UserDataManager.GetInstance().Player.UpdatePoint(point);
		
		//각성: 영웅 보상
		UserDataManager.GetInstance().AAwakeItemPerBattle = 0;
		// All three per-battle awakening gains start at 0, so they stay 0 whenever S9 is missing
		// or the awaken update flag is off.
		UserDataManager.GetInstance().BAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().CAwakeItemPerBattle = 0;

		// Here S9–S11 are new totals. The per-battle gain is the new total minus the current
		// count, and only when the total has grown.
		if (!scBattleResultData3Obj.IsNull ("S9") && (Config.Update_Awaken)) {
			int awakecount_a = scBattleResultData3Obj.GetInt ("S9");
			int awakecount_b = scBattleResultData3Obj.GetInt ("S10");
			int awakecount_c = scBattleResultData3Obj.GetInt ("S11");
			int awakenitem_a = scBattleResultData3Obj.GetInt ("S12");
			int awakenitem_b = scBattleResultData3Obj.GetInt ("S13");
			int awakenitem_c = scBattleResultData3Obj.GetInt ("S14");

			if (UserDataManager.GetInstance().Player.GetAwakeningCount_A() < awakecount_a)
			{
				// With a current count of 5 and S9 = 8, AAwakeItemPerBattle becomes 3. With S9 = 5
				// it stays 0.
				UserDataManager.GetInstance().AAwakeItemPerBattle = awakecount_a - UserDataManager.GetInstance().Player.GetAwakeningCount_A();
			}

			if (UserDataManager.GetInstance().Player.GetAwakeningCount_B() < awakecount_b)
			{
				UserDataManager.GetInstance().BAwakeItemPerBattle = awakecount_b - UserDataManager.GetInstance().Player.GetAwakeningCount_B();
			}
			
			if (UserDataManager.GetInstance().Player.GetAwakeningCount_C() < awakecount_c)
			{
				UserDataManager.GetInstance().CAwakeItemPerBattle = awakecount_c - UserDataManager.GetInstance().Player.GetAwakeningCount_C();
			}

			// The totals are written only after all three differences are taken; updating first
			// would make every difference zero.
			UserDataManager.GetInstance ().Player.UpdateAwakeningCount (awakecount_a, awakecount_b, awakecount_c);
		}
		
		//rand order item
		Sfs2X.Entities.Data.ISFSObject scBattleResultData4Obj = dt.GetSFSObject("S4");
		// A top-level S4 object is one extra random reward item. Its name comes from the item's
		// own type and id.
		if(scBattleResultData4Obj != null) {
			VoUdItem siObjItem = SMReceiveManager.GetInstance().AddItem(scBattleResultData4Obj);
			
			string rewarditemname = string.Empty;
			if (siObjItem.EItemTypeID == 2) {
				rewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(siObjItem.EItemID).Name);
			}
			if (siObjItem.EItemTypeID == 1) {
				rewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(siObjItem.EItemID).Name);
			}
			if (siObjItem.EItemTypeID == 3) {
				rewarditemname = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(siObjItem.EItemID).Name);
			}
			//alert reawrd box
			GameDataManager.GetInstance().isNpcAllClaerAlarm = true;
			// When both S5 and S4 arrive, this item name replaces the text set by the S5 block.
			GameDataManager.GetInstance().isNpcAllClaerBonusItemName = rewarditemname;
		}
		
		//add 속성(싱글지역)
		if (!scBattleResultData3Obj.IsNull ("ADD_BAR")) {
			// ADD_BAR carries a hero id for a hero gained from clearing a single-player area.
			int addClearHero = scBattleResultData3Obj.GetInt ("ADD_BAR");
			int tutoTemp = UIEventDispatcher.GetInstance().tutoIdxTemp;
			{
				// This list also contains 999, so if the hero-join step above just set 999, the
				// clear-hero notice is skipped.
				if (tutoTemp == 205 || tutoTemp == 9 || tutoTemp == 6 || tutoTemp == 10 || tutoTemp == 11 ||
				    tutoTemp == 20 || tutoTemp == 21 || tutoTemp == 22 || tutoTemp == 23 || tutoTemp == 24 ||
				    tutoTemp == 49 || tutoTemp == 50 || tutoTemp == 68 || tutoTemp == 69 || tutoTemp == 87 ||
				    tutoTemp == 88 || tutoTemp == 96 || tutoTemp == 97 || 
				    tutoTemp == 115 || tutoTemp == 116 || tutoTemp == 134 || tutoTemp == 135 || tutoTemp == 163 ||
				    tutoTemp == 164 || tutoTemp == 192 || tutoTemp == 193 || tutoTemp == 211 || tutoTemp == 212 ||
				    tutoTemp == 230 || tutoTemp == 231 || tutoTemp == 269 || tutoTemp == 270 || tutoTemp == 288 || tutoTemp == 999) {
				} else {
					// Otherwise the tutorial index becomes 1113 and the hero's localized name is
					// stored for display.
					UIEventDispatcher.GetInstance().tutoIdxTemp = 1113;
					UIEventDispatcher.GetInstance().clearHeroName = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetHeroData(addClearHero).Name);
				}
			}
		}
		
		GameDataManager.GetInstance().ScreenChange = 4;
		// The event fires last, after every value above has been stored, passing the result code
		// and both HP values.
		EventDispatcher.BattleEventDispatcher.GetInstance ().ScBattleResultAction (battleresult, attackerhp, defenderhp);
	}

	void meFeedHandler(string error, object result)
	{
	}

	/// <summary>
	/// Builds a BattleUserData only from the payload and game data, without touching stored user
	/// state. S1 is the name, S2 the doubles, S3 the ints, and S4–S8 up to five heroes.
	/// </summary>
	public BattleUserData TestReceiveBattleData (Sfs2X.Entities.Data.ISFSObject dt)
	{
		BattleUserData battleUserData = new BattleUserData ();
		
		//S?:주둔지 이름
		string defNickName = dt.GetUtfString("S1");
		battleUserData.PlayerName = defNickName;
		
		//S?:플레이어 ID, 부대 이로치, 방어력
		double[] defDouble = dt.GetDoubleArray ("S2");
		// S2 layout: [player id, attack buff, defence buff].
		battleUserData.OwnerPlayerID = defDouble [0];
		battleUserData.AttBuff = defDouble [1];
		battleUserData.DefBuff = defDouble [2];
		
		//S?:플레이어 ID, 연구개발 리스트
		int[] defInt = dt.GetIntArray ("S3");
		// S3 layout: [level, title id, research 11, research 15–22, formation id], which is 12
		// ints read by position.
		battleUserData.PlayerLevel = defInt [0];
		battleUserData.EPlayerTitleID = defInt [1];
		int research11 = defInt [2];
		int research15 = defInt [3];
		int research16 = defInt [4];
		int research17 = defInt [5];
		int research18 = defInt [6];			
		int research19 = defInt [7];
		int research20 = defInt [8];
		int research21 = defInt [9];
		int research22 = defInt [10];
		int eformationid = defInt [11];

		VoGdBattleFormaion voGdBattleFormation = GameDataManager.GetInstance().GetBattleFormationData(eformationid);
		VoGdResearch voGdResearch = GameDataManager.GetInstance().GetResearchData(voGdBattleFormation.EResearchID);
		// Critical comes from the research record tied to the formation, multiplied by research18.
		// For example, a DefaultCritical of 2 with research18 = 3 gives 6.
		battleUserData.Critical = voGdResearch.DefaultCritical * research18;
		
		battleUserData.Research11 = research11;
		battleUserData.Research15 = research15;
		battleUserData.Research16 = research16;
		battleUserData.Research17 = research17;
		battleUserData.Research18 = research18;
		battleUserData.Research19 = research19;
		battleUserData.Research20 = research20;
		battleUserData.Research21 = research21;
		battleUserData.Research22 = research22;
		
		battleUserData.FormationId = eformationid;
		
		Debug.Log ("NickName: " + battleUserData.PlayerName + " Level: " + battleUserData.PlayerLevel + " PlayerTitleID: " + battleUserData.EPlayerTitleID);
		//S?:플레이어 캡틴 부대
		Sfs2X.Entities.Data.ISFSObject heroOneObj = dt.GetSFSObject("S4");
		// Each hero object that is present is added in key order S4 to S8; absent keys are
		// skipped, so the list can hold fewer than five heroes.
		if(heroOneObj != null) {
			this.ReceiveBattleHeroData (heroOneObj, voGdBattleFormation, battleUserData);
		}
		
		Sfs2X.Entities.Data.ISFSObject heroTwoObj = dt.GetSFSObject("S5");
		if(heroTwoObj != null) {
			this.ReceiveBattleHeroData (heroTwoObj, voGdBattleFormation, battleUserData);
		}
		
		Sfs2X.Entities.Data.ISFSObject heroThreeObj = dt.GetSFSObject("S6");
		if(heroThreeObj != null) {
			this.ReceiveBattleHeroData (heroThreeObj, voGdBattleFormation, battleUserData);
		}
		
		Sfs2X.Entities.Data.ISFSObject heroFourObj = dt.GetSFSObject("S7");
		if(heroFourObj != null) {
			this.ReceiveBattleHeroData (heroFourObj, voGdBattleFormation, battleUserData);
		}
		
		Sfs2X.Entities.Data.ISFSObject heroFiveObj = dt.GetSFSObject("S8");
		if(heroFiveObj != null) {
			this.ReceiveBattleHeroData (heroFiveObj, voGdBattleFormation, battleUserData);
		}
		
		return battleUserData;
	}
	
	/// <summary>
	/// Decodes one hero from H1 (15 ints) and H2 (7 doubles) and appends it to
	/// battleUserData.HeroDataList.
	/// </summary>
	public void ReceiveBattleHeroData (Sfs2X.Entities.Data.ISFSObject dt, VoGdBattleFormaion eformation, BattleUserData battleUserData)
	{
		int[] defInt = dt.GetIntArray ("H1");
		int heroslotno = defInt [0];
		int heroslotopen = 0;
		
		// Slot numbers 1–5 pick the formation's matching OpenSlotIndex. Any other slot number
		// leaves FormationIndex at 0.
		if (heroslotno == 1) {
			heroslotopen = eformation.OpenSlotIndex1;
		} else if (heroslotno == 2) {
			heroslotopen = eformation.OpenSlotIndex2;
		} else if (heroslotno == 3) {
			heroslotopen = eformation.OpenSlotIndex3;
		} else if (heroslotno == 4) {
			heroslotopen = eformation.OpenSlotIndex4;
		} else if (heroslotno == 5) {
			heroslotopen = eformation.OpenSlotIndex5;
		}
		
		// H1[1] is passed to the BattleHeroData constructor. The remaining H1 entries fill the
		// level, soldier and stat fields by fixed position.
		BattleHeroData battleHeroData = new BattleHeroData(defInt [1]);
			battleHeroData.FormationIndex = heroslotopen;
			battleHeroData.HeroLevel = defInt [2];
			battleHeroData.SoldierTitleID = defInt [3];
			battleHeroData.SolderCount = defInt [4];
			battleHeroData.SumNormalAttack = defInt [5];
			battleHeroData.SumNormalDefence = defInt [6];
			battleHeroData.SumSkillAttack = defInt [7];
			battleHeroData.SumSkillDefence = defInt [8];
			battleHeroData.SumMagicAttack = defInt [9];
			battleHeroData.SumMagicDefence = defInt [10];
			battleHeroData.MaxSolderCount = defInt [11];
			
			battleHeroData.SumLeaderShip = defInt [12];
			battleHeroData.SumBrave = defInt [13];
			battleHeroData.SumIntellect = defInt [14];

			// H2 order: damage reduction, evasion, critical, counter attack, resist, percent
			// attack, percent defence.
			double[] defDouble = dt.GetDoubleArray ("H2");
			battleHeroData.DecreaseDamage = defDouble [0];
			battleHeroData.Evasion = defDouble [1];
			battleHeroData.Critical = defDouble [2];
			battleHeroData.CounterAttack = defDouble [3];
			battleHeroData.Resist = defDouble [4];
			battleHeroData.PercentAttack = defDouble [5];
			battleHeroData.PercentDefence = defDouble [6];
		
		// Heroes are appended, so the list order follows the order of the calls.
		battleUserData.HeroDataList.Add (battleHeroData);
	}

	/// <summary>
	/// Forwards the remaining battle count from B2 to ScBattleCountAction.
	/// </summary>
	public void ScBattleCount(Sfs2X.Entities.Data.ISFSObject dt)
	{
		int res = dt.GetInt ("B1");
		int remaincount = dt.GetInt ("B2");


		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScBattleCountAction (remaincount);
	}
}
