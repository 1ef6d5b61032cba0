/*
 * Gathers one owned hero's user record and its game definitions (hero, soldier, soldier title,
 * skill and skill type), plus the items that hero owns, all in the constructor.
 */
using System.Collections.Generic;
using UnityEngine;

using Model.GameData.vo;
using Model.UserData.vo;

public class HeroData
{

    public VoGdHero GameHeroData;
    public VoGdSoldier GameSolderData;
    public VoGdSoldierTitle GameSolderTitle;
    public VoGdSkill GameSkillData;
    public VoGdSkillType GameSkillTypeData;


    public List<VoUdItem> UserItemList;
    public BattleHeroData BattleHeroData;

    public VoUdHero UserHeroData;


    public HeroData( double OwnerHeroId )
    {
        UserHeroData = UserDataManager.GetInstance().Hero.GetHero(OwnerHeroId);

        GameHeroData = GameDataManager.GetInstance().GetHeroData(UserHeroData.EHeroID);
        GameSolderData = GameDataManager.GetInstance().GetSolderData(GameHeroData.ESoldierID);
        GameSolderTitle = GameDataManager.GetInstance().GetSolderTitleData(UserHeroData.ESoldierTitleID);

        GameSkillData = GameDataManager.GetInstance().GetSkillData(GameHeroData.ESkillID);
        // A hero with no skill leaves GameSkillTypeData null; BattleHeroData is not set by this
        // constructor.
        if (GameSkillData != null)
        {
            GameSkillTypeData = GameDataManager.GetInstance().GetSkillType(GameSkillData.ESkillTypeID);
        }

        UserItemList = UserDataManager.GetInstance().Item.GetOwnerHeroItem(OwnerHeroId);
    }
  

}
