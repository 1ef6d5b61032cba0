/*
 * Receives chat messages, stores them and shows top banners. ReciveChatMsg builds a VoUdChatMsg
 * from keys cht01 to cht05 and hands it to Send. Send files the message into ChatMsgList or
 * SysMsgList by its IsSystem code, each capped at 50 entries, and shows a top message for some
 * codes. It ends by raising ScReceiveChatMsgAction. Send uses ChatMsgList without a check, which
 * is why ReciveChatMsg returns first when that list is null.
 */
using System;
using Model.GameData.vo;
using Model.UserData.vo;
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetReciveChatting : NetReciveBase
{
	public void ReciveChatMsg(ISFSObject dt) {
		VoUdChatMsg voUdChatMsg = new VoUdChatMsg();
		voUdChatMsg.ChatMsg = dt.GetUtfStringArray("cht01");
		voUdChatMsg.ChatType = dt.GetInt("cht02");
		voUdChatMsg.SendNick = dt.GetUtfString("cht03");
		voUdChatMsg.IsSystem = dt.GetInt("cht05");

		// A missing list drops the whole message, including the banner below.
		if (UserDataManager.GetInstance().ChatMsgList == null) {
			return;
		}

		this.Send (voUdChatMsg);

		// Type 1 messages with IsSystem 0 are also shown through the GMMessage label as a top
		// message.
		if (voUdChatMsg.ChatType == 1 && voUdChatMsg.IsSystem == 0) {
			UILabel uIMessageLabel = GameObject.Find ("GMMessage").GetComponent<UILabel> ();
					uIMessageLabel.text = voUdChatMsg.ChatMsg [0];
			GameObject.Find ("VMController").GetComponent<VMController> ().TopMessage (uIMessageLabel);
		}
	}

	public void Send(VoUdChatMsg obj)
	{
		// Codes -1, 0, 301, 302, 600 and 700 go to chat; all other codes go to system messages.
		// Each list acts as a queue of 50: at 50 entries the oldest, at index 0, is removed before
		// adding, so the count stays at 50.
		if (obj.IsSystem == -1 || obj.IsSystem == 0 || obj.IsSystem == 301 || obj.IsSystem == 302 || obj.IsSystem == 600 || obj.IsSystem == 700)
		{
			if (UserDataManager.GetInstance().ChatMsgList.Count < 50)
			{
				UserDataManager.GetInstance().ChatMsgList.Add(obj);
			}
			else
			{
				UserDataManager.GetInstance().ChatMsgList.RemoveAt(0);
				UserDataManager.GetInstance().ChatMsgList.Add(obj);
			}
		}
		else if (UserDataManager.GetInstance().SysMsgList.Count < 50)
		{
			UserDataManager.GetInstance().SysMsgList.Add(obj);
		}
		else
		{
			UserDataManager.GetInstance().SysMsgList.RemoveAt(0);
			UserDataManager.GetInstance().SysMsgList.Add(obj);
		}
		// This check sits outside the chain below, so code 7 also reaches the event at the end.
		if (obj.IsSystem == 7)
		{
			UserDataManager.GetInstance().Player._worldFlg = 0;
			GameObject.Find("VMController").GetComponent<VMController>().eventChk("world", 0);
		}
		// Codes 9 and 16 show only when the owner id in ChatMsg[4] or ChatMsg[2] matches the
		// player's id, with both truncated to int. If ChatMsg[1] parses as an int, it is replaced
		// with that part item's localized name before the template is filled.
		if (obj.IsSystem == 9)
		{
			double ownerPlayerID = double.Parse(obj.ChatMsg[4]);
			if ((int)ownerPlayerID == (int)UserDataManager.GetInstance().Player.GetOwnerPlayerID())
			{
				int itemID;
				bool parsed = int.TryParse(obj.ChatMsg[1], out itemID);
				if (parsed)
				{
					VoGdPartsItem partItemData = GameDataManager.GetInstance().GetPartItemData(itemID);
					obj.ChatMsg[1] = GameDataManager.GetInstance().GetLang(partItemData.Name);
				}
				string text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_9"), obj.ChatMsg);
				UILabel uILabel = GameObject.Find("ItemMessage").GetComponent<UILabel>();
				uILabel.text = text;
				GameObject.Find("VMController").GetComponent<VMController>().TopMessage(uILabel);
			}
		}
		else if (obj.IsSystem == 16)
		{
			double ownerPlayerID = double.Parse(obj.ChatMsg[2]);
			if ((int)ownerPlayerID == (int)UserDataManager.GetInstance().Player.GetOwnerPlayerID())
			{
				int itemID = 0;
				bool parsed = int.TryParse(obj.ChatMsg[1], out itemID);
				if (parsed)
				{
					VoGdPartsItem partItemData = GameDataManager.GetInstance().GetPartItemData(itemID);
					obj.ChatMsg[1] = GameDataManager.GetInstance().GetLang(partItemData.Name);
				}
				string text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16"), obj.ChatMsg);
				UILabel uILabel = GameObject.Find("ItemMessage").GetComponent<UILabel>();
				uILabel.text = text;
				GameObject.Find("VMController").GetComponent<VMController>().TopMessage(uILabel);
			}
		}
		else if (obj.IsSystem == 20)
		{
			string text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_20"), obj.ChatMsg);
			UILabel uILabel = GameObject.Find("ItemMessage").GetComponent<UILabel>();
			uILabel.text = text;
			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(uILabel);
		}

		else if (obj.IsSystem == 700)
		{
			// Keeps the localized text after its first colon; with no colon, IndexOf returns -1
			// and the whole text is kept.
			string text  = GameDataManager.GetInstance().GetLang(obj.ChatMsg[0]);
			text = text.Substring(text.IndexOf(":")+1);

			UILabel uILabel = GameObject.Find("ItemMessage").GetComponent<UILabel>();
			uILabel.text = text;
			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(uILabel);
		}
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScReceiveChatMsgAction(obj);
	}
}
