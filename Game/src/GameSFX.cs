/// <summary>
/// Race sound effects played by GameSoundAndMusicManager.PlaySFX.
/// </summary>
public enum GameSFX
{
	comboSE1,
	comboSE2,
	comboSE3,
	comboSE4,
	comboSE5,
	comboLoss,
	comboLossLow,
	countDown,
	checkpoint,
	coins,
	fanfare,
	tick,
	comboInsurance,
	comboNegative
}
