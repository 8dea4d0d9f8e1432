/*
 * Pulses this object's scale with the loudness of the music. Each frame GetVolume reads output
 * samples from the body source, or from the intro source when only it plays, and reduces them to
 * an RMS value. SetRingSize places that value between the current song's minimum and maximum ring
 * sizes, scaled by excessBeatScale between IncreaseScale and ResetScale. UpdateChainRings scales a
 * second ring by chain count.
 */
using UnityEngine;

public class AudioRingVisualizer : MonoBehaviour {

	public GameGrid gameGrid;
	public BeatSync beatSync;

	public float rmsValue;
	public bool increasedScale = false;

	private float[] samples;

	public GameObject rmsRing11;
	public GameObject rmsRing12;
	public GameObject rmsRing21;
	public GameObject rmsRing22;
	public GameObject rmsRing2scaler;
	
	public ColorMap colorMap;
	public int ringColor;
	public int qSamples = 1024;
	public float ring2max;
	public float excessBeatScale = 1.2f;

	public int chainRing2start;
	public int chainRing2end;

	// Use this for initialization
	void Start ( )
	{

		UpdateSpriteColors ( );

		// Sized once from qSamples; GetVolume sums the first qSamples entries of this array.
		samples = new float[qSamples];

	}
	
	// Update is called once per frame
	void Update ( )
	{
	
		GetVolume ( );
		SetRingSize ( );
	
	}

	public void UpdateSpriteColors ( )
	{

		SpriteRenderer sr = (SpriteRenderer) rmsRing11.renderer; 
		sr.color = colorMap.GetColor ( 1, ringColor );
		sr = (SpriteRenderer) rmsRing12.renderer; 
		sr.color = colorMap.GetColor ( 2, ringColor );
		sr = (SpriteRenderer) rmsRing21.renderer; 
		sr.color = colorMap.GetColor ( 1, ringColor );
		sr = (SpriteRenderer) rmsRing22.renderer; 
		sr.color = colorMap.GetColor ( 2, ringColor );

	}

	void GetVolume ( )
	{
		
		if ( beatSync.isAudioSourceBodyReallyPlaying ( ) == true )
		{

			beatSync.audioSourceBody.GetOutputData ( samples, 0 );

		}
		else if ( beatSync.audioSourceIntro.isPlaying == true )
		{

			beatSync.audioSourceIntro.GetOutputData ( samples, 0 );

		}
		
		// When neither source is playing, samples is not refreshed, so the previous frame's data
		// is measured again.
		float volume = 0;

		for ( int i = 0; i < qSamples; i++ )
		{

			volume += samples[i] * samples[i];

		}

		rmsValue = Mathf.Sqrt ( volume / qSamples );

	}

	void SetRingSize ( )
	{

		float sizeDifference = beatSync.songList[beatSync.currentSong].rmsRingMaxSize - beatSync.songList[beatSync.currentSong].rmsRingMinSize;
		// Example: sizes 1 to 2 with rmsValue 0.3 give 1.3, or 1.56 with a 1.2 beat scale.
		float normalSize = beatSync.songList[beatSync.currentSong].rmsRingMinSize + ( sizeDifference * rmsValue );

		if ( increasedScale == true )
		{

			normalSize *= excessBeatScale;

		}

		transform.localScale = new Vector3 ( normalSize, normalSize, 1 );

	}

	public void IncreaseScale ( )
	{

		if ( increasedScale == false )
		{

			increasedScale = true;
			
		}

	}

	public void ResetScale ( )
	{

		if ( increasedScale == true )
		{

			increasedScale = false;
			
		}
		
	}
	
	public void UpdateChainRings ( int chainIn )
	{

		if ( chainIn > chainRing2start )
		{

			rmsRing2scaler.SetActive ( true );

			if ( chainIn <= chainRing2end )
			{

				// Grows linearly from 1 just above chainRing2start to ring2max at chainRing2end;
				// with start 10, end 20 and ring2max 2, a chain of 15 gives 1.5.
				float currentSize = 1 + ( ring2max - 1 ) * ( (float) chainIn - (float) chainRing2start ) / ( (float) chainRing2end - (float) chainRing2start );
				rmsRing2scaler.transform.localScale = new Vector3 ( currentSize, currentSize, 1 );

			}
			else
			{

				rmsRing2scaler.transform.localScale = new Vector3 ( ring2max, ring2max, 1 );

			}

		}
		else
		{

			rmsRing2scaler.SetActive ( false );

		}

	}

}
