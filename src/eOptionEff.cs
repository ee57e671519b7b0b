/// <summary>
/// Lists 114 option effects numbered 0 to 113 in declaration order, with CNT equal to 114. No
/// member has an explicit value, so inserting or removing one renumbers every later member and CNT.
/// Most effects come as a base member followed by its _Multi member, which is always one higher:
/// for example, AD is 0 and AD_Multi is 1, and ReduceDmgByBasin is 112 and ReduceDmgByBasin_Multi
/// is 113. Some members stand alone without a _Multi partner, such as AttackSpeed 8, the three
/// AddSkillLv members 24 to 26, GainGold 45, SkillShield 66 and Resurrect 108.
/// </summary>
public enum eOptionEff
{
	AD,
	AD_Multi,
	AP,
	AP_Multi,
    ADDef,
    ADDef_Multi,
    APReg,
    APReg_Multi,
    AttackSpeed,
	Health_Max,
	Health_Max_Multi,
    HitRate,
    DodgeRate,
    CriticalRate,
    AddHeal,
    AddHeal_Multi,
    LifeSteal,
    LifeSteal_Multi,
    AddSpecialGage,
    AddSpecialGage_Multi,
    AddCriDmg,
    AddCriDmg_Multi,
    Tenacity,
    Tenacity_Multi,

    AddSkillLv_Active,
    AddSkillLv_Passive,
    AddSkillLv_All,

    AddDmgToTree,
    AddDmgToTree_Multi,

    AddDmgToFire,
    AddDmgToFire_Multi,

    AddDmgToWater,
    AddDmgToWater_Multi,

    AddDmgToEarth,
    AddDmgToEarth_Multi,

    AddDmgToIron,
    AddDmgToIron_Multi,

    AddDmgToDefencer,
    AddDmgToDefencer_Multi,

    AddDmgToAttacker,
    AddDmgToAttacker_Multi,

    AddDmgToSupporter,
    AddDmgToSupporter_Multi,

    AddDmgToMage,
    AddDmgToMage_Multi,

    GainGold,

    GainItem,

    GainUnitExp,

    ReflectADDmg,
    ReflectADDmg_Multi,

    ReflectAPDmg,
    ReflectAPDmg_Multi,

    ReduceCoolTime,
    ReduceCoolTime_Multi,

    AddDmgToHuman,
    AddDmgToHuman_Multi,

    AddDmgToMonster,
    AddDmgToMonster_Multi,

    Strength,
    Strength_Multi,

    Dexterity,
    Dexterity_Multi,

    Intelligence,
    Intelligence_Multi,

    AddAllStatus,
    AddAllStatus_Multi,

    SkillShield,

    RecoveryRate,
    RecoveryRate_Multi,

    AddDmgToBerkas,
    AddDmgToBerkas_Multi,

    ReduceDmgByDefencer,
    ReduceDmgByDefencer_Multi,

    ReduceDmgByAttacker,
    ReduceDmgByAttacker_Multi,

    ReduceDmgBySupporter,
    ReduceDmgBySupporter_Multi,

    ReduceDmgByMage,
    ReduceDmgByMage_Multi,

    ReduceDmgByTree,
    ReduceDmgByTree_Multi,

    ReduceDmgByFire,
    ReduceDmgByFire_Multi,

    ReduceDmgByWater,
    ReduceDmgByWater_Multi,

    ReduceDmgByEarth,
    ReduceDmgByEarth_Multi,

    ReduceDmgByIron,
    ReduceDmgByIron_Multi,

    ReduceDmgByHuman,
    ReduceDmgByHuman_Multi,

    ReduceDmgByMonster,
    ReduceDmgByMonster_Multi,

    ReduceDmgByBerkas,
    ReduceDmgByBerkas_Multi,

    ReduceDmgByAD,
    ReduceDmgByAD_Multi,
    
    ReduceDmgByAP,
    ReduceDmgByAP_Multi,

    ReduceDmg,
    ReduceDmg_Multi,

    FixedDamage,
    FixedDamage_Multi,

    TargetRecoveryRateByHit,

    APDmgOnHitAfterSkill,

    ADDmgOnHitAfterSkill,

    MezResist,
    MezResist_Multi,

    Resurrect,

    ReduceCoolTimeByHit,

    AddDmgToBasin,
    AddDmgToBasin_Multi,

    ReduceDmgByBasin,
    ReduceDmgByBasin_Multi,

    CNT,
}
