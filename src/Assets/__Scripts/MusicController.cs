/*
 * Plays and stops eight music tracks, each an AudioSource on the same object. Track numbers 1 to 8
 * map to component order 0 to 7. Other scripts reach it through the Instance singleton, for
 * example the stage controller, which stops the previous track before starting the next one.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	/// <summary>
	/// Filled again by each public method, not in Start.
	/// </summary>
	AudioSource[] aSources;
	AudioSource track_1;
	AudioSource track_2;
	AudioSource track_3;
	AudioSource track_4;
	AudioSource track_5;
	AudioSource track_6;
	AudioSource track_7;
	AudioSource track_8;
	
	//singleton design pattern
	private static MusicController myInstance;

	public static MusicController Instance {
		
		get {
			//if myInstance is not search and find from hierarchy
			if (myInstance==null) {
				myInstance = FindObjectOfType(typeof(MusicController)) as MusicController;
			}
			
			return myInstance;
		}
	}

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Re-reads the AudioSource components on every call; the object needs at least eight of them,
	/// or the index lookups throw before any track plays. Any number outside 1 to 8 plays nothing.
	/// </summary>
	public void PlayMusicTrack(int trackNumber) {
		aSources 	= this.GetComponents<AudioSource>();
		track_1  	= aSources[0];
		track_2  	= aSources[1];
		track_3  	= aSources[2];
		track_4  	= aSources[3];
		track_5  	= aSources[4];
		track_6  	= aSources[5];
		track_7  	= aSources[6];
		track_8  	= aSources[7];

		if (trackNumber==1) {
			track_1.Play();
		}	else if (trackNumber==2) {
			track_2.Play();
		}	else if (trackNumber==3) {
			track_3.Play();
		}	else if (trackNumber==4) {
			track_4.Play();
		}	else if (trackNumber==5) {
			track_5.Play();
		}	else if (trackNumber==6) {
			track_6.Play();
		}	else if (trackNumber==7) {
			track_7.Play();
		}	else if (trackNumber==8) {
			track_8.Play();
		}
	}

	/// <summary>
	/// Stops only the given track; other tracks keep playing. Numbers outside 1 to 8 do nothing.
	/// </summary>
	public void StopMusicTrack(int trackNumber) {
		aSources 	= this.GetComponents<AudioSource>();
		track_1  	= aSources[0];
		track_2  	= aSources[1];
		track_3  	= aSources[2];
		track_4  	= aSources[3];
		track_5  	= aSources[4];
		track_6  	= aSources[5];
		track_7  	= aSources[6];
		track_8  	= aSources[7];

		if (trackNumber==1) {
			track_1.Stop();
		}	else if (trackNumber==2) {
			track_2.Stop();
		}	else if (trackNumber==3) {
			track_3.Stop();
		}	else if (trackNumber==4) {
			track_4.Stop();
		}	else if (trackNumber==5) {
			track_5.Stop();
		}	else if (trackNumber==6) {
			track_6.Stop();
		}	else if (trackNumber==7) {
			track_7.Stop();
		}	else if (trackNumber==8) {
			track_8.Stop();
		}
	}

	/// <summary>
	/// Stops any of the eight sources that is playing, whichever stage started it.
	/// </summary>
	public void StopAllMusic() {
		aSources 	= this.GetComponents<AudioSource>();
		track_1  	= aSources[0];
		track_2  	= aSources[1];
		track_3  	= aSources[2];
		track_4  	= aSources[3];
		track_5  	= aSources[4];
		track_6  	= aSources[5];
		track_7  	= aSources[6];
		track_8  	= aSources[7];

		if(track_1.isPlaying) {
			track_1.Stop();
		}
		
		if(track_2.isPlaying) {
			track_2.Stop();
		}
		
		if(track_3.isPlaying) {
			track_3.Stop();
		}
		
		if(track_4.isPlaying) {
			track_4.Stop();
		}
		
		if(track_5.isPlaying) {
			track_5.Stop();
		}

		if(track_5.isPlaying) {
			track_5.Stop();
		}
		
		if(track_6.isPlaying) {
			track_6.Stop();
		}
		
		if(track_7.isPlaying) {
			track_7.Stop();
		}
		
		if(track_8.isPlaying) {
			track_8.Stop();
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
