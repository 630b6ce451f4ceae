/*
 * Drives looping engine sounds for each vehicle, using mixing values that a native plugin
 * computes. SetupAudio must run once first: it allocates each vehicle's state arrays, adds one
 * looping AudioSource per clip to each "vehicleN" object, and writes clip frequency, length and
 * playing flags into native buffers. UpdateAudio then runs repeatedly. It culls and prioritises
 * sources by camera distance, reads volume, pitch and play flags from the plugin, applies them and
 * sends playing flags back. Every method indexes the shared arrays by zero-based vehicle slot i
 * and clip slot j, and uses only the first MAX_RPM_AUDIO_CLIPS entries of each row.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class EngineAudioManager {
	
	/// <summary>
	/// Values written into the plugin's buffers; each array holds one entry per clip slot for one
	/// vehicle.
	/// </summary>
	public struct EngineAudioReadOnlyState
	{
		public int numberOfRPMS;
		public int[] frequency;
		public float[] duration;
		public int[] isPlaying;
	}
	
	/// <summary>
	/// Values read back from the plugin on each update; the arrays are allocated only in
	/// SetupAudio, so they stay null for slots at or beyond numberOfVehicles.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=8)]
	public struct EngineAudioState
	{
		public int numberOfRPMs;
		public float[] volume;
		public float[] pitch;
		public float[] baseRPM;
		public int[] playEnabled;
	}

	public EngineAudioState[] gEngineAudioState = new EngineAudioState[IxraLiaGamePlugin.maxTrackVehicles];
	public EngineAudioReadOnlyState[] gEngineAudioReadOnlyState = new EngineAudioReadOnlyState[IxraLiaGamePlugin.maxTrackVehicles];
	public AudioSource[,] gEngineAudioSource = new AudioSource[IxraLiaGamePlugin.maxTrackVehicles, MAX_RPM_ENTRIES];	//allow the read only array of audio clips to freely increment without breaking the array bounds
	/// <summary>
	/// Number of clip slots used per vehicle; SetupAudio reads this many entries from the clip
	/// array it is given, so that array needs at least 22 entries.
	/// </summary>
	public static int MAX_RPM_AUDIO_CLIPS = 22;
	/// <summary>
	/// World distance from the main camera beyond which UpdateAudio stops a vehicle's sources and
	/// gives them priority 255.
	/// </summary>
	public static float gAudioCullDistance = 10.0f;
	public static float gMasterVolumeScale = 1.5f;		//refers to all engine volume, starting race countdown, clocking etc
	public static int MAX_RPM_ENTRIES = 30;
	
	[DllImport ("IxraLiaPlugin2", CallingConvention = CallingConvention.Cdecl)]
	static extern void GetEngineAudioState(int n, ref IntPtr volumePtr, ref IntPtr pitchPtr, ref IntPtr playEnabledPtr);
	
	[DllImport ("IxraLiaPlugin2", CallingConvention = CallingConvention.Cdecl)]
	static extern void SetEngineAudioReadOnlyState(int n, ref IntPtr frequencyPtr, ref IntPtr durationPtr, ref IntPtr isPlayingPtr);
	
	void Awake()
	{
	}
	
	//this is only called once and set to once for N vehicles on the track.
	public void SetupAudio(AudioClip[] gEngineAudioClip)
	{
		int i;
		// Only the first numberOfVehicles slots get arrays here, and the later methods loop over
		// the same count, so a larger count afterwards would reach null arrays in UpdateAudio.
		int numberOfRacers = IxraLiaGamePlugin.numberOfVehicles;
		
		for(i=0;i<numberOfRacers;i++)
		{
			// Each array is sized MAX_RPM_ENTRIES (30), but only indices 0 to 21 are filled and
			// used.
			gEngineAudioState[i].volume = new float[MAX_RPM_ENTRIES];
			gEngineAudioState[i].pitch = new float[MAX_RPM_ENTRIES];
			gEngineAudioState[i].baseRPM = new float[MAX_RPM_ENTRIES];
			gEngineAudioState[i].playEnabled = new int[MAX_RPM_ENTRIES];
			
			gEngineAudioReadOnlyState[i].frequency = new int[MAX_RPM_ENTRIES];
			gEngineAudioReadOnlyState[i].duration = new float[MAX_RPM_ENTRIES];
			gEngineAudioReadOnlyState[i].isPlaying = new int[MAX_RPM_ENTRIES];
			
			//set frequency
			int o;
			for(o=0;o<MAX_RPM_AUDIO_CLIPS;o++)
			{
				gEngineAudioReadOnlyState[i].frequency[o] = gEngineAudioClip[o].frequency;
				gEngineAudioReadOnlyState[i].duration[o] = gEngineAudioClip[o].length;	//clip duration
				gEngineAudioReadOnlyState[i].isPlaying[o] = 0;
				
				gEngineAudioState[i].volume[o] = 0;
				gEngineAudioState[i].pitch[o] = 0.0f;
			}
		}
		
		for(i=0;i<numberOfRacers;i++)
		{
			int n = i + 1;
			// Names use a one-based suffix, so slot 0 is "vehicle1"; if the object is missing, its
			// row of sources stays null and the later loops skip it through their null checks.
			GameObject vehicle = GameObject.Find("vehicle"+n);
			
			if (vehicle != null)
			{
				int j;
				for (j=0; j<MAX_RPM_AUDIO_CLIPS; j++)
				{
					// Each clip gets its own source, so a found vehicle carries 22 sources; volume
					// starts at 0, so they play silently until UpdateAudio applies plugin volumes.
					gEngineAudioSource[i,j] = (AudioSource)vehicle.AddComponent<AudioSource>();
					gEngineAudioSource[i,j].loop = true;
					gEngineAudioSource[i,j].clip = (AudioClip)gEngineAudioClip[j];
					gEngineAudioSource[i,j].volume = 0;
					gEngineAudioSource[i,j].maxDistance = 15;
					gEngineAudioSource[i,j].rolloffMode = AudioRolloffMode.Logarithmic;
					gEngineAudioSource[i,j].dopplerLevel = 0.0f;
					
					// A null clip leaves the source stopped and its playing flag at 0.
					if(gEngineAudioSource[i,j].clip)
					{
						gEngineAudioSource[i,j].Play();
						gEngineAudioReadOnlyState[i].isPlaying[j] = 1;
					}
				}
			}
		}
	
		//update dll.
		for(i=0;i<numberOfRacers;i++)
		{
		    IntPtr frequencyPtr = IntPtr.Zero;
		    IntPtr durationPtr = IntPtr.Zero;
		    IntPtr isPlayingPtr = IntPtr.Zero;
	
			// This call supplies the native buffer pointers, and the three copies then write 22
			// frequency, duration and playing values into them.
			SetEngineAudioReadOnlyState(i, ref frequencyPtr, ref durationPtr, ref isPlayingPtr);
			
		    Marshal.Copy(gEngineAudioReadOnlyState[i].frequency, 0, frequencyPtr, MAX_RPM_AUDIO_CLIPS);
		    Marshal.Copy(gEngineAudioReadOnlyState[i].duration, 0, durationPtr, MAX_RPM_AUDIO_CLIPS);
		    Marshal.Copy(gEngineAudioReadOnlyState[i].isPlaying, 0, isPlayingPtr, MAX_RPM_AUDIO_CLIPS);
		
			SetEngineAudioReadOnlyState(i, ref frequencyPtr, ref durationPtr, ref isPlayingPtr);
	  	}
	}

	/// <summary>
	/// Sets the mute flag on every existing source without stopping it, so playback and
	/// plugin-driven updates continue while silent.
	/// </summary>
	public void MuteEngineAudio( bool mute )
	{
		int i;
		int numberOfRacers = IxraLiaGamePlugin.numberOfVehicles;
		
		for(i=0;i<numberOfRacers;i++)
		{	
			int j;
			for (j=0; j<MAX_RPM_AUDIO_CLIPS; j++)
			{
				if (gEngineAudioSource[i,j] != null) gEngineAudioSource[i,j].mute = mute;
			}
		}
	}
	
	public void UpdateAudio()
	{
		int i;
		// Unity treats lower priority numbers as more important; this budget drops by one each
		// time a nearer, unculled vehicle is found, so in loop order each new closest vehicle
		// outranks the earlier ones.
		int maxNoisyVehicles = 127;
		float minDistance = 100000;
		int numberOfRacers = IxraLiaGamePlugin.numberOfVehicles;

		for(i=0;i<numberOfRacers;i++)
		{	
			bool isCulled = false;
	
			//do distance culling here.
			float velocityDistance = Vector3.Distance(IxraLiaGamePlugin.gVehiclePosition[i], Camera.main.transform.position);

			if (velocityDistance > gAudioCullDistance)
			{
				isCulled = true;
			}
			
			int j;
			for (j=0; j<MAX_RPM_AUDIO_CLIPS; j++)
			{	
				// CarCamera.gCurrCarID is one-based, hence the minus one; the followed car's
				// source is reset to priority 0 at every step, though its own iteration of i then
				// assigns it a distance-based value.
				AudioSource currEngineSrc = gEngineAudioSource[CarCamera.gCurrCarID-1, j];
				if (currEngineSrc != null) currEngineSrc.priority = 0;
				if (gEngineAudioSource[i,j] == null) continue;
				
				if (isCulled)
				{
					gEngineAudioSource[i,j].priority = 255;
					gEngineAudioSource[i,j].Stop();
				}
				else if (velocityDistance < minDistance)
				{
					// Example with cull distance 10: vehicle 0 at 5 gets 126, then minDistance
					// becomes 5 and the budget 126; vehicle 1 at 7 is not nearer and gets 127;
					// vehicle 2 at 3 is nearer and gets 125.
					gEngineAudioSource[i,j].priority = maxNoisyVehicles-1;
				}
				else
				{
					gEngineAudioSource[i,j].priority = maxNoisyVehicles+1;
				}
			}
			
			if (isCulled == false && velocityDistance < minDistance)
			{
				minDistance = velocityDistance;
				maxNoisyVehicles--;
			}
			
		   	IntPtr volumePtr = IntPtr.Zero;
		    IntPtr pitchPtr = IntPtr.Zero;
		    IntPtr playEnabledPtr = IntPtr.Zero;

			// Reads the plugin's current mix for this vehicle; the copies overwrite the first 22
			// entries of the managed arrays.
			GetEngineAudioState(i, ref volumePtr, ref pitchPtr, ref playEnabledPtr);
			
		    Marshal.Copy(volumePtr, gEngineAudioState[i].volume, 0, MAX_RPM_AUDIO_CLIPS);
		    Marshal.Copy(pitchPtr, gEngineAudioState[i].pitch, 0, MAX_RPM_AUDIO_CLIPS);
		    Marshal.Copy(playEnabledPtr, gEngineAudioState[i].playEnabled, 0, MAX_RPM_AUDIO_CLIPS);
			
			for(j=0;j<MAX_RPM_AUDIO_CLIPS;j++)
			{
				if (gEngineAudioSource[i,j] == null) continue;
				// Both branches apply volume times gMasterVolumeScale (0.4 becomes 0.6) and the
				// plugin pitch; a play flag of 0 stops the source, otherwise the source is
				// restarted only when it is unculled and not already playing.
				if(gEngineAudioState[i].playEnabled[j] == 0)
				{
					//disable some audio here.
					gEngineAudioSource[i,j].volume = gEngineAudioState[i].volume[j] * gMasterVolumeScale;	//gMasterVolume!!
					gEngineAudioSource[i,j].pitch = gEngineAudioState[i].pitch[j];
					
					//disable / enable audio here.
					gEngineAudioSource[i,j].Stop();
				}
				else
				{
					//allow audio to be played here.
					gEngineAudioSource[i,j].volume = gEngineAudioState[i].volume[j] * gMasterVolumeScale;	//gMasterVolume!!
					gEngineAudioSource[i,j].pitch = gEngineAudioState[i].pitch[j];
					
					//disable / enable audio here.
					if (!isCulled && gEngineAudioSource[i,j].isPlaying == false)
					{
						gEngineAudioSource[i,j].Play();
					}
				}
				
				// The flag sent back is 1 for every existing source, whichever branch ran.
				gEngineAudioReadOnlyState[i].isPlaying[j] = 1;
			}
				
		    IntPtr frequencyPtr = IntPtr.Zero;
		    IntPtr durationPtr = IntPtr.Zero;
		    IntPtr isPlayingPtr = IntPtr.Zero;

			// Only the playing flags are sent back here; frequency and duration are written only
			// once, in SetupAudio.
			SetEngineAudioReadOnlyState(i, ref frequencyPtr, ref durationPtr, ref isPlayingPtr);
			
		    Marshal.Copy(gEngineAudioReadOnlyState[i].isPlaying, 0, isPlayingPtr, MAX_RPM_AUDIO_CLIPS);
			
		}
	}

	/// <summary>
	/// Stops every existing source; a later UpdateAudio restarts sources whose play flag is set and
	/// that are within cull distance.
	/// </summary>
	public void DisableAudio()
	{
		for(int i=0;i<IxraLiaGamePlugin.numberOfVehicles;i++)
		{		
			for(int j=0;j<MAX_RPM_AUDIO_CLIPS;j++)
			{
				if(gEngineAudioSource[i,j] == null)
				{
					continue;
				}

				gEngineAudioSource[i,j].Stop();
			}
		}
	}
}
