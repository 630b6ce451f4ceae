/*
 * Stand-in for IxraLiaPlugin2, the native engine-audio plugin that EngineAudioManager calls through
 * DllImport. It keeps per-vehicle buffers and hands back pointers to them: the read-only clip data
 * (frequency, duration, isPlaying) that the game writes, and the volume, pitch and play flag of each
 * clip that the game reads. The real plugin mixed the clips by engine rpm; this one plays the first
 * playing clip at full volume and normal pitch and keeps the others silent.
 */

#define MAX_VEHICLES 24
#define MAX_RPM_ENTRIES 30

static int gFrequency[MAX_VEHICLES][MAX_RPM_ENTRIES];
static float gDuration[MAX_VEHICLES][MAX_RPM_ENTRIES];
static int gIsPlaying[MAX_VEHICLES][MAX_RPM_ENTRIES];

static float gVolume[MAX_VEHICLES][MAX_RPM_ENTRIES];
static float gPitch[MAX_VEHICLES][MAX_RPM_ENTRIES];
static int gPlayEnabled[MAX_VEHICLES][MAX_RPM_ENTRIES];

void GetEngineAudioState(int n, float **volumePtr, float **pitchPtr, int **playEnabledPtr)
{
	int j, first = -1;

	if (n < 0 || n >= MAX_VEHICLES)
		return;

	for (j = 0; j < MAX_RPM_ENTRIES; j++)
	{
		if (first < 0 && gIsPlaying[n][j] && gFrequency[n][j] > 0)
			first = j;
	}
	for (j = 0; j < MAX_RPM_ENTRIES; j++)
	{
		gVolume[n][j] = (j == first) ? 1.0f : 0.0f;
		gPitch[n][j] = 1.0f;
		gPlayEnabled[n][j] = (j == first) ? 1 : 0;
	}

	*volumePtr = gVolume[n];
	*pitchPtr = gPitch[n];
	*playEnabledPtr = gPlayEnabled[n];
}

void SetEngineAudioReadOnlyState(int n, int **frequencyPtr, float **durationPtr, int **isPlayingPtr)
{
	if (n < 0 || n >= MAX_VEHICLES)
		return;

	*frequencyPtr = gFrequency[n];
	*durationPtr = gDuration[n];
	*isPlayingPtr = gIsPlaying[n];
}
