public enum PublisherType
{
    /// <summary>
    /// VELRONO and FENVIRIO share their numbers with PlatformID. ETC takes KAKAO's slot.
    /// </summary>
    VELRONO = 0,
    FENVIRIO = 1,
    ETC = 2,
    CNT = 3,
}
