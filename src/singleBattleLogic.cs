using Model.GameData.vo;

public class SingleBattleLogic
{
    // Singleton instance
    private static SingleBattleLogic _instance;

    // UnevenRateError 방지
    private double _hRate;

    private VoGdBattleConfig battleConf;
    private VoGdSoldierStatConfig solderConf;

    public SingleBattleLogic()
    {
        battleConf = GameDataManager.GetInstance().GetBattleConfig();
        solderConf = GameDataManager.GetInstance().GetSolderStatConfig();
        _hRate = GameDataManager.GetInstance().GetWorldConfig().BattleHeroStatRate;
    }

    public static SingleBattleLogic GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SingleBattleLogic();
        }
        return _instance;
    }

    //일반공격
    public int GetPhysicalAttDemage(VBattleNpc userData, VBattleNpc npcData, int s)
    {
        //유저 버프
        double usrAttBuff = 1 + 0.01 * userData.AttBuff;
        //NPC 버프
        double npcDefBuff = 1 + 0.01 * npcData.DefBuff;

        //기본 공격력
        int usrNormalAttack = userData.SumNormalAttack;
        //유저 훈장 등급
        int usrTitelLv = userData.TitelLevel;
        //유저 훈장 공격력
        int usrTitelNormalAttack = solderConf.NormalAttack;
        
        //기본 방어력
        int npcNormalDefence = npcData.NormalDefence;
        //NPC 훈장 등급
        int npcTitelLv = npcData.TitelLevel;
        //NPC 훈장 방어력
        int npcTitelNormalDefence = solderConf.NormalDefence;

        //유저 랭킹 레벨
        int usrLv = userData.Level;

        //유저 지도력
        int usrSumLeaderShip = userData.SumLeaderShip;
        //NPC 지도력
        int npcSumLeaderShip = npcData.SumLeaderShip;

        //유저 평상시 병사수
        int usrDefaultLeaderShip = userData.DefaultLeaderShip;
        //NPC 평상시 병사수
        int npcDefaultLeaderShip = npcData.DefaultLeaderShip;

        //유저 특수전력
        int usrFightingSpirit = userData.FightingSpirit;
        float usrFightingSpiritRate = battleConf.IncreaseNormalRate;
        if (usrFightingSpiritRate > 0.2)
        {
            usrFightingSpiritRate = 0.2f;
        }

        //NPC 특수전력
        int npcFightingSpirit = npcData.FightingSpirit;
        float npcFightingSpiritRate = battleConf.DecreaseNormalRate;
        if (npcFightingSpiritRate > 0.3)
        {
            npcFightingSpiritRate = 0.3f;
        }

        //유저 공격력 증가율
        float usrNormalAttacIncreaseRate = userData.NormalAttacIncreaseRate;
        //NPC 방어력 감소율
        float npcNormalDefenceDecreaseRate = npcData.NormalDefenceDecreaseRate;

        //유저 병사수 감소에 따른 대미지율 (UnevenRateError 감소로직 추가)
        float usrReliefDamege = 100 - (float)userData.CurSolderCount / userData.MaxSolderCount * 100.0f;
        //NPC 병사수 감소에 따른 대미지율 (UnevenRateError 감소로직 추가)
        float npcReliefDamege = 100 - (float)npcData.CurSolderCount / npcData.MaxSolderCount * 100.0f;

        //병사 수 감소에 따른 기본 대미지율
        float usrHPNormalDamageRate = battleConf.HPNormalDamageRate;
        float npcHPNormalDecreaseRate = battleConf.HPNormalDecreaseRate;

        //NPC 성벽성존 연구레벨
        int npcWall = npcData.Research11;
        if (npcWall < 0)
        {
            npcWall = 0;
        }
        //NPC 성벽성존 대미지 감소율
        double npcReduceRateWall = npcData.Research11DamageDecreaseRate;

        //유저 종심진 연구레벨
        int usrDepthRes = 0;
        //유저 종심진 공격력 증가율
        float usrDepthRate = 0;
        //NPC 원진 연구레벨
        int npcCircleRes = 0;
        //NPC 원진 방어력 감소율
        float npcCircleRate = 0;
        //NPC 학병진 연구레벨
        int npcColleageRes = 0;
        //NPC 학병진 방어력 감소율
        float npcColleageRate = 0;
        //유저 편제번호가 종심진(2)일 경우
        if (userData.FormationId == 2)
        {
            usrDepthRes = userData.Research16;
            if (usrDepthRes < 0)
            {
                usrDepthRes = 0;
            }
            //유저 종심진 공격력 증가율
            usrDepthRate = userData.Research16NormalAttackRate;
        }

        //NPC 편제번호가 원진(1)일 경우
        if (npcData.FormationId == 1)
        {
            npcCircleRes = npcData.Research15;
            if (npcCircleRes < 0)
            {
                npcCircleRes = 0;
            }
            //NPC 원진 방어력 감소율
            npcCircleRate = npcData.Research15NormalDefenceRate;
        }

        //NPC 편제번호가 학병진(8)일 경우
        if (npcData.FormationId == 8)
        {
            npcColleageRes = npcData.Research22;
            if (npcColleageRes < 0)
            {
                npcColleageRes = 0;
            }
            //NPC 학병진 방어력 감소율
            npcColleageRate = npcData.Research22DefenceRate;
        }

        //스킬 대미지
        float skillDegree = userData.SkillDamage;
        //유저 창병부대 칭호, 레벨 공격력 증가율
        float usrSoliderRate = userData.AttPlayTitleLvDemageRate;
        //NPC 창병 부대 칭호, 레벨 방어력 감소율
        float npcSoliderRate = npcData.DefPlayTitleLvDemageRate;

        //유저 지도력 우위에 따른 UnevenRateError 보정율
        double lvNum;
        if (usrSumLeaderShip > npcSumLeaderShip)
        {
            //UnevenRateError 감소로직 추가
            lvNum = 1 + ((usrSumLeaderShip - npcSumLeaderShip) * usrDefaultLeaderShip * 0.0001 * _hRate);
        }
        else
        {
            //UnevenRateError 감소로직 추가
            lvNum = 1 + ((usrSumLeaderShip - npcSumLeaderShip) * _hRate / (float)usrDefaultLeaderShip);
        }

        //NPC 지도력 우위에 따른 UnevenRateError 감소율
        double liNum;
        if (npcSumLeaderShip > usrSumLeaderShip)
        {
            //UnevenRateError 감소로직 추가
            liNum = 1 - ((npcSumLeaderShip - usrSumLeaderShip) * npcDefaultLeaderShip * 0.0001 * _hRate);
        }
        else
        {
            //UnevenRateError 감소로직 추가
            liNum = 1 - ((npcSumLeaderShip - usrSumLeaderShip) * _hRate / (npcDefaultLeaderShip * 5.0f));
        }

        //UnevenRateError 감소로직 추가
        if (lvNum < 0)
        {
            lvNum = 0;
        }

        //UnevenRateError 감소로직 추가
        if (liNum < 0)
        {
            liNum = 0;
        }

        //특수전략에 따른 감소율(NPC 특수전력이 높을수록 감소율이 낮다)
        double FsNum = 1.0 - (npcFightingSpirit * npcFightingSpiritRate);

        //UnevenRateError 감소로직 추가
        if (FsNum < 0)
        {
            FsNum = 0;
        }

        //(((유저 기본공격력+유저 훈장등급*훈장공격력값)*유저 버프수치-(NPC 기본방어력 + NPC 훈장등급 * 훈장방어력값)*NPC 버프수치 + 유저 랭킹레벨) * 유저 지도력 우위에 따른 보정율
        //* NPC 지도력 우위에 따른 감소율 * (1 + 유저 특수전략 수치 * 특수전략에 따른 추가대미지율) * 특수전력에 따른 감소율 * (1 + 유저 공격력 증가율) *
        //(1- NPC 방어력 감소율) *(0.7+유저 병사수 감소에 따른 대미지율 * 병사수 감소에 따른 대미지율) * (1- NPC 병사수 감소에 따른 대미지율 * 병사수 감소에 따른 대미지율) * (1+ 종심진 보너스)
        //* (1-(NPC 성벽성존 레벨*성벽성존 대미지 감소율 + NPC 보정값)) * (1 - (NPC 원진 레벨 * 원진 방어력 감소율))*(1-(NPC 학병진 레벨*학병 방어력 감소율))
        //*(1 - NPC 창병부대 칭호 레벨 방어력 감소율) * (1 + 유저 창병부대 칭호 레벨 공격력 증가율) * (스킬 대미지 * (1+ 대미지 랜덤 수치)))
        int dmg = (int)((((usrNormalAttack + usrTitelLv * usrTitelNormalAttack) * usrAttBuff - (npcNormalDefence + npcTitelLv * npcTitelNormalDefence) * npcDefBuff + usrLv) * lvNum * liNum * (1.0 + usrFightingSpirit * usrFightingSpiritRate) * FsNum * (1.0 + usrNormalAttacIncreaseRate) * (1.0 - npcNormalDefenceDecreaseRate) * (0.7 + usrReliefDamege * usrHPNormalDamageRate) * (1.0 - npcReliefDamege * npcHPNormalDecreaseRate) * (1.0 + usrDepthRes * usrDepthRate) * (1.0 - (npcWall * npcReduceRateWall + npcData.DecreaseDamage)) * (1.0 - npcCircleRes * npcCircleRate) * (1.0 - npcColleageRes * npcColleageRate) * (1.0 - npcSoliderRate) * (1.0 + usrSoliderRate) * ((skillDegree) * (1.0 + GameDataManager.GetInstance().GetRandom(0.00001f, s)))));
        //대미지 최저치값 셋팅
        if (dmg <= 0)
        {
            dmg = 1;
        }

        return -dmg;
    }

    //스킬공격
    public int GetSkillAttDemage(VBattleNpc userData, VBattleNpc npcData, int s)
    {
        //유저 버프
        double usrAttBuff = 1 + 0.01 * userData.AttBuff;
        //NPC 버프
        double npcDefBuff = 1 + 0.01 * npcData.DefBuff;

        //기본 공격력
        int usrNormalAttack = userData.SumSkillAttack;
        //유저 훈장 등급
        int usrTitelLv = userData.TitelLevel;
        //유저 훈장 공격력
        int usrTitelNormalAttack = solderConf.SkillAttack;

        //기본 방어력
        int npcNormalDefence = npcData.SkillDefence;
        //NPC 훈장 등급
        int npcTitelLv = npcData.TitelLevel;
        //NPC 훈장 방어력
        int npcTitelNormalDefence = solderConf.SkillDefence;

        //유저 랭킹 레벨
        int usrLv = userData.Level;

        //유저 용병
        int usrBrave = userData.SumBrave;
        //NPC 용병
        int npcBrave = npcData.SumBrave;

        //유저 기본 용병
        int usrDefaultBrave = userData.DefaultBrave;
        //NPC 기본 용병
        int npcDefaultBrave = npcData.DefaultBrave;

        //유저 특수전력
        int usrFightingSpirit = userData.FightingSpirit;
        float usrFightingSpiritRate = battleConf.IncreaseSkillRate;
        if (usrFightingSpiritRate > 0.2)
        {
            usrFightingSpiritRate = 0.2f;
        }

        //NPC 특수전력
        int npcFightingSpirit = npcData.FightingSpirit;
        //컨피그 특수전략 수치
        float npcFightingSpiritRate = battleConf.DecreaseSkillRate;
        if (npcFightingSpiritRate > 0.3)
        {
            npcFightingSpiritRate = 0.3f;
        }

        //유저 공격력 증가율
        float usrSkillAttacIncreaseRate = userData.SkillAttacIncreaseRate;
        //NPC 방어력 감소율
        float npcSkillDefenceDecreaseRate = npcData.SkillDefenceDecreaseRate;

        //유저 병사수 감소에 따른 대미지율 (UnevenRateError 감소로직 추가)
        float usrReliefDamege = 100 - (float)userData.CurSolderCount / userData.MaxSolderCount * 100.0f;
        //NPC 병사수 감소에 따른 대미지율 (UnevenRateError 감소로직 추가)
        float npcReliefDamege = 100 - (float)npcData.CurSolderCount / npcData.MaxSolderCount * 100.0f;

        //병사 수 감소에 따른 기본 대미지율
        float usrHPSkillDamageRate = battleConf.HPSkillDamageRate;
        float npcHPSkillDecreaseRate = battleConf.HPSkillDecreaseRate;

        //유저 종심진 연구레벨
        int usrDepthRes = 0;
        //유저 종심진 공격력 증가율
        float usrDepthRate = 0;
        //NPC 파진 연구레벨
        int npcBrokenRes = 0;
        //NPC 파진 방어력 감소율
        float npcBrokenRate = 0;
        //NPC 성벽성존 연구레벨
        int npcWall = npcData.Research11;
        if (npcWall < 0)
        {
            npcWall = 0;
        }
        //NPC 성벽성존 대미지 감소율
        double npcReduceRateWall = npcData.Research11DamageDecreaseRate;

        //NPC 학병진 연구레벨
        int npcColleageRes = 0;
        //NPC 학병진 방어력 감소율
        float npcColleageRate = 0;

        //유저 편제번호가 종심진(3)일 경우
        if (userData.FormationId == 3)
        {
            usrDepthRes = userData.Research17;
            if (usrDepthRes < 0)
            {
                usrDepthRes = 0;
            }
            //유저 종심진 공격력 증가율
            usrDepthRate = userData.Research17SkillAttackRate;
        }

        //NPC 편제번호가 파진(5)일 경우
        if (npcData.FormationId == 5)
        {
            npcBrokenRes = npcData.Research19;
            if (npcBrokenRes < 0)
            {
                npcBrokenRes = 0;
            }
            //NPC 파진 방어력 감소율
            npcBrokenRate = npcData.Research19SkillDefenceRate;
        }

        //NPC 편제번호가 학병진(8)일 경우
        if (npcData.FormationId == 8)
        {
            npcColleageRes = npcData.Research22;
            if (npcColleageRes < 0)
            {
                npcColleageRes = 0;
            }
            //NPC 학병진 방어력 감소율
            npcColleageRate = npcData.Research22DefenceRate;
        }

        //스킬 대미지
        float skillDegree = userData.SkillDamage;
        //유저 궁병부대 칭호, 레벨 공격력 증가율
        float usrSoliderRate = userData.AttSkillPlayTitleLvDemageRate;
        //NPC 궁병 부대 칭호, 레벨 방어력 감소율
        float npcSoliderRate = npcData.DefSkillPlayTitleLvDemageRate;

        //유저 용병 우위에 따른 UnevenRateError 보정율
        double lvNum;
        if (usrBrave > npcBrave)
        {
            //UnevenRateError 감소로직 추가
            lvNum = 1 + ((usrBrave - npcBrave) * usrDefaultBrave * 0.0001 * _hRate);
        }
        else
        {
            //UnevenRateError 감소로직 추가
            lvNum = 1 + ((usrBrave - npcBrave) * _hRate / (float)usrDefaultBrave);
        }

        //NPC 용병 우위에 따른 UnevenRateError 감소율
        double liNum;
        if (npcBrave > usrBrave)
        {
            //UnevenRateError 감소로직 추가
            liNum = 1 - ((npcBrave - usrBrave) * npcDefaultBrave * 0.0001 * _hRate);
        }
        else
        {
            //UnevenRateError 감소로직 추가
            liNum = 1 - ((npcBrave - usrBrave) * _hRate / (npcDefaultBrave * 5.0f));
        }

        //UnevenRateError 감소로직 추가
        if (lvNum < 0)
        {
            lvNum = 0;
        }

        //UnevenRateError 감소로직 추가
        if (liNum < 0)
        {
            liNum = 0;
        }

        //특수전략에 따른 감소율(NPC 특수전력이 높을수록 감소율이 낮다)
        double FsNum = 1.0 - (npcFightingSpirit * npcFightingSpiritRate);

        //UnevenRateError 감소로직 추가
        if (FsNum < 0)
        {
            FsNum = 0;
        }
        //(((유저 기본공격력+유저 훈장등급*훈장공격력값)*유저 버프수치-(NPC 기본방어력 + NPC 훈장등급 * 훈장방어력값)*NPC 버프수치 + 유저 랭킹레벨) * 유저 용병 우위에 따른 보정율
        //* NPC 용병 우위에 따른 감소율 * (1 + 유저 특수전략 수치 * 특수전략에 따른 추가대미지율) * 특수전력에 따른 감소율 * (1 + 유저 공격력 증가율) *
        //(1- NPC 방어력 감소율) *(0.7+유저 병사수 감소에 따른 대미지율 * 병사수 감소에 따른 대미지율) * (1- NPC 병사수 감소에 따른 대미지율 * 병사수 감소에 따른 대미지율) * (1+ 종심진 보너스)
        //* (1-(NPC 성벽성존 레벨*성벽성존 대미지 감소율 + NPC 보정값)) * (1 - NPC 파진 레벨 * 파진 방어력 감소율) * (1 - NPC 학병진 레벨 * 학병 방어력 감소율)
        //*(1 - NPC 궁병부대 칭호 레벨 방어력 감소율) * (1 + 유저 궁병부대 칭호 레벨 공격력 증가율) * (스킬 대미지 * (1+ 대미지 랜덤 수치)))
        int dmg = (int)((((usrNormalAttack + usrTitelLv * usrTitelNormalAttack) * usrAttBuff - (npcNormalDefence + npcTitelLv * npcTitelNormalDefence) * npcDefBuff + usrLv) * lvNum * liNum * (1.0 + usrFightingSpirit * usrFightingSpiritRate) * FsNum * (1.0 + usrSkillAttacIncreaseRate) * (1.0 - npcSkillDefenceDecreaseRate) * (0.7 + usrReliefDamege * usrHPSkillDamageRate) * (1.0 - npcReliefDamege * npcHPSkillDecreaseRate) * (1.0 + usrDepthRes * usrDepthRate) * (1.0 - (npcWall * npcReduceRateWall + npcData.DecreaseDamage)) * (1.0 - npcBrokenRes * npcBrokenRate) * (1.0 - npcColleageRes * npcColleageRate) * (1.0 - npcSoliderRate) * (1.0 + usrSoliderRate) * ((skillDegree) * (1.0 + GameDataManager.GetInstance().GetRandom(0.00001f, s)))));
        //대미지 최저치값 셋팅
        if (dmg <= 0)
        {
            dmg = 1;
        }

        return -dmg;

    }

    //원소공격
    public int GetElementAttDemage(VBattleNpc userData, VBattleNpc npcData, int s)
    {
        //유저 버프
        double usrAttBuff = 1 + 0.01 * userData.AttBuff;
        //NPC 버프
        double npcDefBuff = 1 + 0.01 * npcData.DefBuff;

        //기본 공격력
        int usrNormalAttack = userData.SumMagicAttack;
        //유저 훈장 등급
        int usrTitelLv = userData.TitelLevel;
        //유저 훈장 공격력
        int usrTitelNormalAttack = solderConf.MagicAttack;

        //기본 방어력
        int npcNormalDefence = npcData.MagicDefence;
        //NPC 훈장 등급
        int npcTitelLv = npcData.TitelLevel;
        //NPC 훈장 방어력
        int npcTitelNormalDefence = solderConf.MagicDefence;

        //유저 랭킹 레벨
        int usrLv = userData.Level;

        //유저 지력
        int usrInt = userData.SumInt;
        //NPC 지력
        int npcInt = npcData.SumInt;

        //유저 기본 지력
        int usrDefaultInt = userData.DefaultInt;
        //NPC 기본 지력
        int npcDefaultInt = npcData.DefaultInt;

        //유저 특수전력
        int usrFightingSpirit = userData.FightingSpirit;
        float usrFightingSpiritRate = battleConf.IncreaseMagicRate;
        if (usrFightingSpiritRate > 0.2)
        {
            usrFightingSpiritRate = 0.2f;
        }

        //NPC 특수전력
        int npcFightingSpirit = npcData.FightingSpirit;
        //컨피그 특수전략 수치
        float npcFightingSpiritRate = battleConf.DecreaseMagicRate;
        if (npcFightingSpiritRate > 0.3)
        {
            npcFightingSpiritRate = 0.3f;
        }

        //유저 공격력 증가율
        float usrMagicAttacIncreaseRate =userData.MagicAttacIncreaseRate;
        //NPC 방어력 감소율
        float npcMagicDefenceDecreaseRate = npcData.MagicDefenceDecreaseRate;

        //유저 병사수 감소에 따른 대미지율(UnevenRateError 감소로직 추가)
        float usrReliefDamege = 100 - (float)userData.CurSolderCount / userData.MaxSolderCount * 100.0f;
        //NPC 병사수 감소에 따른 대미지율 (UnevenRateError 감소로직 추가)
        float npcReliefDamege = 100 - (float)npcData.CurSolderCount / npcData.MaxSolderCount * 100.0f;

        //병사 수 감소에 따른 기본 대미지율
        float usrHPMagicDamageRate = battleConf.HPMagicDamageRate;
        float npcHPMagicDecreaseRate = battleConf.HPMagicDecreaseRate;

        //유저 마도학병진 연구레벨
        int usrUndeadRes = userData.Research20;
        //유저 마도학병진 공격력 증가율
        float usrUndeadRate = 0;
        //유저 편제번호가 마도학병진(6)일 경우
        if (userData.FormationId == 6)
        {
            usrUndeadRes = userData.Research20;
            if (usrUndeadRes < 0)
            {
                usrUndeadRes = 0;
            }
            //유저 마도학병진 공격력 증가율
            usrUndeadRate = userData.Research20MagicAttackRate;
        }
        
        //NPC 성벽성존 연구레벨
        int npcWall = npcData.Research11;
        if (npcWall < 0)
        {
            npcWall = 0;
        }
        //NPC 성벽성존 대미지 감소율
        double npcReduceRateWall = npcData.Research11DamageDecreaseRate;

        //NPC 학병진 연구레벨
        int npcColleageRes = 0;
        //NPC 학병진 방어력 감소율
        float npcColleageRate = 0;

        //NPC 마도수호진 연구레벨
        int npcMagicResourceRes = 0;
        //NPC 마도수호진 방어력 감소율
        float npcMagicResourceRate = 0;
        //NPC 편제번호가 마도수호진(7)일 경우
        if (npcData.FormationId == 7)
        {
            npcMagicResourceRes = npcData.Research21;
            if (npcMagicResourceRes < 0)
            {
                npcMagicResourceRes = 0;
            }
            //NPC 마도수호진 방어력 감소율
            npcMagicResourceRate = npcData.Research21MagicDefenceRate;
        }

        //NPC 편제번호가 학병진(8)일 경우
        if (npcData.FormationId == 8)
        {
            npcColleageRes = npcData.Research22;
            if (npcColleageRes < 0)
            {
                npcColleageRes = 0;
            }
            //NPC 학병진 방어력 감소율
            npcColleageRate = npcData.Research22DefenceRate;
        }

        //스킬 대미지
        float skillDegree = userData.SkillDamage;
        //유저 도사부대 칭호, 레벨 공격력증가율
        float usrSoliderRate = userData.AttMagicPlayTitleLvDemageRate;
        //NPC 도사 부대 칭호, 레벨 방어력 감소율
        float npcSoliderRate = npcData.DefMagicPlayTitleLvDemageRate;

        //유저 지력 우위에 따른 UnevenRateError 보정율
        double lvNum;
        if (usrInt > npcInt)
        {
            //UnevenRateError 감소로직 추가
            lvNum = 1 + ((usrInt - npcInt) * usrDefaultInt * 0.0001 * _hRate);
        }
        else
        {
            //UnevenRateError 감소로직 추가
            lvNum = 1 + ((usrInt - npcInt) * _hRate / (float)usrDefaultInt);
        }

        //NPC 지력 우위에 따른 UnevenRateError 감소율
        double liNum;
        if (npcInt > usrInt)
        {
            //UnevenRateError 감소로직 추가
            liNum = 1 - ((npcInt - usrInt) * npcDefaultInt * 0.0001 * _hRate);
        }
        else
        {
            //UnevenRateError 감소로직 추가
            liNum = 1 - ((npcInt - usrInt) * _hRate / (npcDefaultInt * 5.0f));
        }

        //UnevenRateError 감소로직 추가
        if (lvNum < 0)
        {
            lvNum = 0;
        }

        //UnevenRateError 감소로직 추가
        if (liNum < 0)
        {
            liNum = 0;
        }

        //특수전략에 따른 감소율(NPC 특수전력이 높을수록 감소율이 낮다)
        double FsNum = 1.0 - (npcFightingSpirit * npcFightingSpiritRate);

        //UnevenRateError 감소로직 추가
        if (FsNum < 0)
        {
            FsNum = 0;
        }
        //(((유저 기본공격력+유저 훈장등급*훈장공격력값)*유저 버프수치-(NPC 기본방어력 + NPC 훈장등급 * 훈장방어력값)*NPC 버프수치 + 유저 랭킹레벨) * 유저 지력 우위에 따른 보정율
        //* NPC 지력 우위에 따른 감소율 * (1 + 유저 특수전략 수치 * 특수전략에 따른 추가대미지율) * 특수전력에 따른 감소율 * (1 + 유저 공격력 증가율) *
        //(1- NPC 방어력 감소율) *(0.7+유저 병사수 감소에 따른 대미지율 * 병사수 감소에 따른 대미지율) * (1- NPC 병사수 감소에 따른 대미지율 * 병사수 감소에 따른 대미지율) * (1+ 마도학병진 보너스)
        //* (1-(NPC 성벽성존 레벨*성벽성존 대미지 감소율 + NPC 보정값)) * (1 - NPC 마도수호진 레벨 * 마도수호진 방어력 감소율) * (1 - NPC 학병진 레벨 * 학병 방어력 감소율)
        //*(1 - NPC 도사부대 칭호 레벨 방어력 감소율) * (1 + 유저 도사부대 칭호 레벨 공격력 증가율) * (스킬 대미지 * (1+ 대미지 랜덤 수치)))
        int dmg = (int)((((usrNormalAttack + usrTitelLv * usrTitelNormalAttack) * usrAttBuff - (npcNormalDefence + npcTitelLv * npcTitelNormalDefence) * npcDefBuff + usrLv) * lvNum * liNum * (1.0 + usrFightingSpirit * usrFightingSpiritRate) * FsNum * (1.0 + usrMagicAttacIncreaseRate) * (1.0 - npcMagicDefenceDecreaseRate) * (0.7 + usrReliefDamege * usrHPMagicDamageRate) * (1.0 - npcReliefDamege * npcHPMagicDecreaseRate) * (1.0 + usrUndeadRes * usrUndeadRate) * (1.0 - (npcWall * npcReduceRateWall + npcData.DecreaseDamage)) * (1.0 - npcMagicResourceRes * npcMagicResourceRate) * (1.0 - npcColleageRes * npcColleageRate) * (1.0 - npcSoliderRate) * (1.0 + usrSoliderRate) * ((skillDegree) * (1.0 + GameDataManager.GetInstance().GetRandom(0.00001f, s)))));
        //대미지 최저치값 셋팅
        if (dmg <= 0)
        {
            dmg = 1;
        }
        return -dmg;
    }
}
