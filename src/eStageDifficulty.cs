/// <summary>
/// Index into a stage's mob waves (CStageData.aMobInfo) by difficulty; Normal is the first.
/// </summary>
public enum eStageDifficulty
{
	Normal = 0,
}
