/// <summary>
/// Lists eighteen store periods, Period 0 to Change 17, in declaration order, with CNT equal to 18.
/// </summary>
public enum eStorePeriod
{
    Period,
    First,
    LevelUp,
    PowerUp,
    Happiness,
    Substance,
    Month,
    PremiumPeriod,
    UpdatePack,

    HeroFirst,
    HeroSecond,
    HeroThird,
    NewComer,

    Awake1,
    Event,
    Awake2,
    Awake3,
    Change,

    CNT,
}
