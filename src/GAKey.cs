/// <summary>
/// Integer constants in two series, Dim keys one to twelve and Met keys eight to eleven; the values
/// overlap, so MetScore equals DimSkinSelected and a bare number cannot tell which key was meant.
/// </summary>
public static class GAKey 
{
	public const int DimMinigameCount = 1;
	public const int DimSkinCount = 2;
	public const int DimMissionCount = 3;
	public const int DimGiftCount = 4;
	public const int DimGameCount = 5;
	public const int DimGameTimeCount = 6;
	public const int DimAdCount = 7;
	public const int DimSkinSelected = 8;
	public const int DimBestScore = 9;
	public const int DimScore = 10;
	public const int DimCurrencyGrab = 11;
	public const int DimItem = 12;
	public const int MetScore = 8;
	public const int MetCurrencyGrab = 9;
	public const int MetItem = 10;
	public const int MetPurchase = 11;
}
