/// <summary>
/// Starts at 0, so CNT, at 4, equals the number of platforms above it.
/// </summary>
public enum PlatformID
{
	VELRONO = 0,
	FENVIRIO = 1,
	KAKAO = 2,
	LINE = 3,
	CNT = 4,
}
