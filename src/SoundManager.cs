/*
 * Central audio player reached through the static obj, with music on the MUSICSOURCE array and
 * effects on numbered sources. The static flags ismutemusic and ismutesound gate the play methods,
 * and the Enable and Disable methods set these flags and toggle enabled and mute on their sources.
 * MUSICSOURCE[0] carries the main track and MUSICSOURCE[1] a second gameplay layer. When SOURCE6
 * is assigned, it gets a non-looping clip on every PlayBgM call. Bike engine and ground sounds
 * reuse SOURCE4 and SOURCE5.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static bool ismutemusic=false;

	public static SoundManager  obj;

	public AudioSource[] MUSICSOURCE;
	public AudioSource SORUCE1;
	public AudioSource SOURCE2;
	public AudioSource SOURCE3;
	public AudioSource SOURCE4;
	public AudioSource SOURCE5, SOURCE6;
	/// <summary>
	/// Empty by default so that the Length guards in the play methods return early instead of
	/// failing on null.
	/// </summary>
	public AudioClip[] source1clips = new AudioClip[0];
	public AudioClip[] source2clips = new AudioClip[0];
	public AudioClip[] source3clips = new AudioClip[0];
	public AudioClip[] source4clips = new AudioClip[0];
	public AudioClip[] source5clips = new AudioClip[0];
	/// <summary>
	/// Indices used: 0 for the main loop, 1 and 2 for the second layer, and 3 for SOURCE6. PlayBgM
	/// reads index 3 whenever SOURCE6 is assigned.
	/// </summary>
	public AudioClip[] bg_music_clip;
	public float bgMusicDelay;
	
	public bool PlayMusicDefault = true;
	public bool PlayMusicLoop = true;

	public static bool ismutesound;
    public delegate void musicStatus();
    public static event musicStatus musicStatusEvent;

    void Awake()
	{
		obj = this;
        // musicStats is only logged; this method does not set ismutemusic from it.
        int musicStats = PlayerPrefManager.getIntVal(PlayerPrefManager.musicKEY, 1);
        Debug.Log(" ismutemusic" + ismutemusic + " musicStats" + musicStats);

        
        if (PlayMusicDefault) {
			PlayBgM (PlayMusicLoop, bgMusicDelay);
		}

	}

	/// <summary>
	/// Covers SORUCE1 to SOURCE5 and leaves SOURCE6 as it is.
	/// </summary>
	public void EnableSounds()
	{
		ismutesound = false;
		
		if(SORUCE1)
			SORUCE1.enabled = true;
		if(SOURCE2)
			SOURCE2.enabled = true;
		if(SOURCE3)
			SOURCE3.enabled = true;
		if(SOURCE4)
			SOURCE4.enabled = true;
		if (SOURCE5)
			SOURCE5.enabled = true;

        if (SORUCE1)
            SORUCE1.mute = false;
        if (SOURCE2)
            SOURCE2.mute = false;
        if (SOURCE3)
            SOURCE3.mute = false;
        if (SOURCE4)
            SOURCE4.mute = false;
        if (SOURCE5)
            SOURCE5.mute = false;
    }

    public void DisableSounds()
	{
        ismutesound = true;
        if (SORUCE1)
			SORUCE1.enabled = false;
		if(SOURCE2)
			SOURCE2.enabled = false;
		if(SOURCE3)
			SOURCE3.enabled = false;
		if(SOURCE4)
			SOURCE4.enabled = false;
		if (SOURCE5)
			SOURCE5.enabled = false;
		
        if (SORUCE1)
            SORUCE1.mute = true;
        if (SOURCE2)
            SOURCE2.mute = true;
        if (SOURCE3)
            SOURCE3.mute = true;
        if (SOURCE4)
            SOURCE4.mute = true;
        if (SOURCE5)
            SOURCE5.mute = true;
    }

    public void EnableMusic()
	{
		for (int i=0; i<MUSICSOURCE.Length; i++) {
			MUSICSOURCE [i].enabled = true;
			MUSICSOURCE [i].mute = false;
		}
		
		// Cleared before the PlayBgM calls below, which play nothing while the flag is true.
		ismutemusic=false;

		// In gameplay a second music layer starts. Even Levelselectedbyuser uses clip 1 and odd uses
		// clip 2, e.g. level 4 gives clip 1 and level 5 gives clip 2.
		if(GameController.Instance)
		{
			if(Missionselectionpage.Levelselectedbyuser%2==0){
				PlayBgM(true,0);
				PlayBgM2(true,0,1);
			}
			else{
				PlayBgM(true,0);
				PlayBgM2(true,0,2);
			}
			
		}
		else{
			PlayBgM(true,0);
		}

		MonoBehaviour.print("EnableMusic");
	}

	public void DisableMusic()
	{
		MonoBehaviour.print("DisableMusic");
		// While the flag is set, PlayBgM, PlayBgM2 and StopBgM skip the music sources until
		// EnableMusic runs.
		ismutemusic = true;
		for (int i=0; i<MUSICSOURCE.Length; i++) {
			MUSICSOURCE [i].enabled = false;
			MUSICSOURCE [i].mute = true;

		}
	}

	public void PlayBgM(bool sloop,float _delay=0)
	{
		if(!ismutemusic)
		{
			MUSICSOURCE[0].clip=bg_music_clip[0];
			MUSICSOURCE[0].loop=sloop;
			MUSICSOURCE[0].GetComponent<AudioSource>().PlayDelayed(_delay); 
		}
		// Called outside the mute check, so SOURCE6 starts even while music is muted.
		Playbgnoloop ();
	}
	public void Playbgnoloop()
	{
        if (SOURCE6) { 
			SOURCE6.clip = bg_music_clip[3];
			SOURCE6.loop = false;
			SOURCE6.Play();
		}
	}

	public void PlayBgM2(bool sloop,float _delay=0, int clipNo = 1)
	{
		if(!ismutemusic)
		{
			MUSICSOURCE[1].clip=bg_music_clip[clipNo];
			MUSICSOURCE[1].loop=sloop;
			MUSICSOURCE[1].GetComponent<AudioSource>().PlayDelayed(_delay);
		}
	}

	/// <summary>
	/// Stops only MUSICSOURCE[0]; the second layer on MUSICSOURCE[1] keeps playing.
	/// </summary>
	public void StopBgM()
	{
		if(!ismutemusic)
		{
			MUSICSOURCE[0].Stop();
		}
	}

	public void PlaySource1Clip(int clipindex,float delayy)
	{
		// Only the upper bound is checked, so clipindex must be non-negative.
		if(clipindex>=source1clips.Length)
			return;

		if(!ismutesound)
		{
			SORUCE1.clip=source1clips[clipindex];
			SORUCE1.PlayDelayed(delayy);
		}
	}

	public void PlaySource2Clip(int clipindex,float delayy)
	{
		// With 3 clips, index 3 passes this check but fails the clipindex<Length test below, so
		// nothing plays.
		if(clipindex>source2clips.Length)
			return;
		
		if(!ismutesound && clipindex<source2clips.Length)
		{
			SOURCE2.clip=source2clips[clipindex];
			SOURCE2.PlayDelayed(delayy);
		}
	}

    public void PlaySource3Clip(int clipindex, float delayy, string Empty = " no char sound")
	{
		if(clipindex>=source3clips.Length)
			return;
		
		if(!ismutesound)
		{
			SOURCE3.clip=source3clips[clipindex];
			SOURCE3.PlayDelayed(delayy);
		}

	}

	public void PlaySource4Clip(int clipindex, float delayy)
	{
		if(clipindex>=source4clips.Length)
			return;
		
		// Does not interrupt a clip already playing on SOURCE4, unlike playBikeSound, which
		// replaces it and sets loop.
		if(!ismutesound && !SOURCE4.isPlaying)
		{
			SOURCE4.clip=source4clips[clipindex];
			SOURCE4.PlayDelayed(delayy);
		}
	}

	public void playBikeSound(int clipindex,float _delay,bool isloop)
	{
		if (clipindex > source4clips.Length)
			return;
		
		if (!ismutesound && clipindex < source4clips.Length) {
			SOURCE4.clip = source4clips [clipindex];
			SOURCE4.loop = isloop;
			SOURCE4.PlayDelayed (_delay);
		}
	}
	
	public void playBikeGroundSound(int clipindex,float _delay,bool isloop)
	{
		if (clipindex > source5clips.Length)
			return;
		
		if (!ismutesound && clipindex < source5clips.Length) {
			SOURCE5.clip = source5clips [clipindex];
			SOURCE5.loop = isloop;
			SOURCE5.PlayDelayed (_delay);
		}
	}
	
	public void setPitch(float _pitch)
	{
		// SOURCE4 is shared, so this pitch also applies to clips from PlaySource4Clip.
		SOURCE4.pitch = _pitch;
	}
	
	public void stopBikeSound()
	{
		// Stop is skipped while sounds are muted; in that state DisableSounds has already disabled
		// SOURCE4.
		if(!ismutesound )
			SOURCE4.Stop();
	}


	public void StopSource2()
	{
		if(!ismutesound)
			SOURCE2.Stop();
	}

	public bool IsSource2Playing()
	{
		// Reports SOURCE2's state regardless of ismutesound.
		return SOURCE2.isPlaying;
	}
}
