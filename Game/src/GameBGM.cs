/// <summary>
/// Race music tracks played by GameSoundAndMusicManager.PlayBGM.
/// </summary>
public enum GameBGM
{
	bgm0,
	bgm1,
	bgm2,
	bgm3
}
