/*
 * Scales the active AudioSources found at start by a stored volume percentage from 0 to 100. Each
 * source's starting volume is kept, so repeated changes never compound. Start collects the sources
 * and their volumes before applying the stored level, and the two buttons step it by 10 with
 * clamping.
 */
using UnityEngine;
using UnityEngine.UI;

public class OVAudioAdjuster : MonoBehaviour {
	
	AudioSource[] audioSources;
	float[] initialvalues;
	
	public Text text;

	
	void Start () {

		FillAudioSources ();
		SaveInitialValues ();

		// A zero AudioSetup flag means the first run, so volume defaults to full (100).
		if (PlayerPrefs.GetInt ("AudioSetup") == 0) {
			PlayerPrefs.SetInt ("Vol", 100);
			PlayerPrefs.SetInt ("AudioSetup", 1);
			PlayerPrefs.Save ();
		}

		UpdateAudioSources ();

	}


	public void IncreaseVol(){
		int vol = PlayerPrefs.GetInt ("Vol");
		vol = vol + 10;

		if (vol > 100)
			vol = 100;
		
		PlayerPrefs.SetInt ("Vol", vol);
		PlayerPrefs.Save ();
		
		UpdateAudioSources ();
	}

	public void DecreaseVol(){
		int vol = PlayerPrefs.GetInt ("Vol");
		vol = vol - 10;

		if (vol < 0)
			vol = 0;
		
		PlayerPrefs.SetInt ("Vol", vol);
		PlayerPrefs.Save ();

		UpdateAudioSources ();
	}

	public void FillAudioSources(){
		audioSources = FindObjectsOfType<AudioSource> ();
	}

	public void SaveInitialValues(){
		
		initialvalues = new float[audioSources.Length];

		for (int index = 0; index < audioSources.Length; index++) {
			initialvalues[index] = audioSources[index].volume;
		}
	}

	public void UpdateAudioSources(){

		int vol = PlayerPrefs.GetInt ("Vol");

		for (int index = 0; index < audioSources.Length; index++) {
			
			// A source starting at 0.8 with Vol 50 plays at 0.4.
			audioSources[index].volume = (initialvalues[index] * vol) / 100.0f;
			
		}

		text.text = vol.ToString ();
	}

}
