/*
 * Plays songs made of an optional intro clip followed by a body clip, scheduled on the audio DSP
 * clock, and turns the playback position into beat events. Each Update reads timeSamples from
 * whichever source is sounding. When that position passes nextBeatSample, the threshold advances
 * by one beat's worth of samples, currentBeat increments, and delegateEveryBeat is invoked if
 * beatSyncEnabled is set. Changing current_bpm retunes the pitch of both sources and reschedules
 * the intro-to-body handoff. Songs start through PlaySong, which first calls SetSongParams so the
 * sources, tempo, sample period and counters all match the chosen songList entry. The fade methods
 * stop and start songs through coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class SongParams
{
    public string songName;
    public float bpm;
    public float baseVolume;
    public bool hasIntro;
    public AudioSource audioSourceIntro;
    public AudioSource audioSourceBody;
    /// <summary>
    /// Half of this is cut from the end of the intro and skipped at the start of the body, which
    /// joins the two clips across the shared material.
    /// </summary>
    public float overlapTime;
    public float rmsRingMinSize = 1.0F;
    public float rmsRingMaxSize = 2.0F;
    public List<float> alternateStartTimes = new List<float>();
    public float defaultBouncerScale = 1.0F;
    public float defaultSpeedMultiplier = 1.0F;
}

public class BeatSync : MonoBehaviour {

    public delegate void BeatDelegate();

    public GameGrid gameGrid;
    public float base_bpm;
    public float current_bpm;
    /// <summary>
    /// Stays -1 until a song is set up; SetSongParams resets it to 0.
    /// </summary>
    public int currentBeat = -1;
    private float last_bpm;
    /// <summary>
    /// Sample position in the playing clip at which the next beat fires.
    /// </summary>
    private float nextBeatSample;
    public float currentSample;
    private float prevSample;
    /// <summary>
    /// Samples per beat at the song's base tempo. For example, 120 bpm at 44100 Hz gives 0.5 ×
    /// 44100 = 22050. The tempo is changed through pitch, which speeds up timeSamples, so this
    /// period never has to change.
    /// </summary>
    private float samplePeriod;
    public double timeOfLastBeat;
    public bool beatFiredThisUpdate;
    public int currentSong;
    public List<SongParams> songList;

    public bool beatSyncEnabled = true;
    public float scheduledPlayStartDelay = 0.005F;
    public AudioSource audioSourceIntro;
    public AudioSource audioSourceBody;
    public BeatDelegate delegateEveryBeat;

    private bool currentSongIntroPlaying = false;
    private IEnumerator fadeCoroutine;
    public float defaultFadeTime;
    public float fadeInTime;
    public float fadeInTimeMenu;
    public float fadeInTimeRandomPos;
    private int nextSongNum;
    private bool nextStartDelay;
    private bool startRandomPos;
    private bool skipIntro;
    private int fadeInSongNum;
    /// <summary>
    /// DSP time at which the body is scheduled to start. The body reports isPlaying from the moment
    /// it is scheduled, even while it is still silent.
    /// </summary>
    public double bodyScheduledDSPTime;
    public int chosenStartPos;

    void Awake()
    {
        audioSourceIntro = songList[currentSong].audioSourceIntro;
        audioSourceBody = songList[currentSong].audioSourceBody;


    }

    public bool isAudioSourceBodyReallyPlaying()
    {
        // Compares against the scheduled start time, because isPlaying alone is already true while
        // the body waits to start.
        if (audioSourceBody.isPlaying && AudioSettings.dspTime >= bodyScheduledDSPTime)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        // Retunes and reschedules only once per tempo change.
        if (current_bpm != last_bpm)
        {
            SetPitch();
            last_bpm = current_bpm;
        }

        if (beatFiredThisUpdate)
        {
            beatFiredThisUpdate = false;
        }

        if (audioSourceIntro.isPlaying || isAudioSourceBodyReallyPlaying())
        {

            if (isAudioSourceBodyReallyPlaying())
            {
                currentSample = audioSourceBody.timeSamples;

                // On the first frame after the handoff from intro to body, beat counting restarts
                // from the start of the body clip. If the last beat was less than 90% of a beat
                // ago, the thresholds up to the current sample are skipped so the beat is not
                // fired twice. At 120 bpm that window is 0.45 s. Otherwise nextBeatSample stays 0
                // and a beat fires this frame.
                if (currentSongIntroPlaying)
                {
                    currentSongIntroPlaying = false;
                    prevSample = currentSample;
                    nextBeatSample = 0;

                    // Checks if beatsync has been out of sync by a large amount on either side. If so, set the next beat sample to be the first one after current sample
                    if (AudioSettings.dspTime <= timeOfLastBeat + 60 / current_bpm * 0.9F)
                    {
                        while (nextBeatSample <= currentSample)
                        {
                            nextBeatSample += samplePeriod;
                        }
                    }
                }
            }
            else
            {
                currentSample = audioSourceIntro.timeSamples;
            }

            // The position went backwards because the clip restarted or looped, so counting
            // restarts and a beat fires at the clip's start.
            if (currentSample < prevSample)
            {
                nextBeatSample = 0;
            }


            if (currentSample >= nextBeatSample)
            {
                // Steps past the current sample in whole beats, so a frame that skips several
                // beats fires only one event. For example, with period 22050, next at 22050 and
                // current at 50000, next becomes 66150.
                while (nextBeatSample <= currentSample)
                {
                    nextBeatSample += samplePeriod;
                }
                // The time and beat count advance even while beat sync is disabled; only the
                // delegate call and the flag are skipped.
                timeOfLastBeat = AudioSettings.dspTime;
                currentBeat++;
                if (beatSyncEnabled)
                {
                    BeatSyncer();
                    beatFiredThisUpdate = true;
                }

            }
            prevSample = currentSample;
        }

    }

    public void EnableBeatSync()
    {
        beatSyncEnabled = true;
    }

    public void DisableBeatSync()
    {
        beatSyncEnabled = false;
    }

    private void SetPitch()
    {
        // For example, going from 120 to 150 bpm gives a pitch of 1.25.
        audioSourceIntro.pitch = current_bpm / base_bpm;
        audioSourceBody.pitch = audioSourceIntro.pitch;

        if (audioSourceIntro.isPlaying)
        {
            // Takes the intro seconds left minus half the overlap, then divides by the pitch ratio
            // to get real time. For example, 10 s left, a 1 s overlap and a pitch of 1.25 give 9.5
            // / 1.25 = 7.6 s from now.
            bodyScheduledDSPTime = AudioSettings.dspTime + (audioSourceIntro.clip.length - audioSourceIntro.time - songList[currentSong].overlapTime / 2.0F) * base_bpm / current_bpm;
            audioSourceIntro.SetScheduledEndTime(bodyScheduledDSPTime);
            audioSourceBody.PlayScheduled(bodyScheduledDSPTime);
        }
    }

    private void ResetPitch()
    {
        audioSourceIntro.pitch = 1;
        audioSourceBody.pitch = audioSourceIntro.pitch;

        if (audioSourceIntro.isPlaying)
        {
            // This is called from SetSongParams after current_bpm equals base_bpm, so the ratio
            // there is 1.
            bodyScheduledDSPTime = AudioSettings.dspTime + (audioSourceIntro.clip.length - audioSourceIntro.time - songList[currentSong].overlapTime / 2.0F) * base_bpm / current_bpm;
            audioSourceIntro.SetScheduledEndTime(bodyScheduledDSPTime);
            audioSourceBody.PlayScheduled(bodyScheduledDSPTime);
        }

    }

    private void CalculateSamplePeriod()
    {
        // 60 / bpm is seconds per beat, and frequency is the clip's samples per second.
        samplePeriod = 60 / base_bpm * audioSourceBody.clip.frequency;
    }

    public void PlaySong(int songNum, bool randomPos, bool skipIntroIn)
    {
        if (songNum < songList.Count)
        {
            SetSongParams(songNum);

            chosenStartPos = 0;

            // Redundant check to make sure I don't accidentally play the song with random start
            if (chosenStartPos == 0 && songList[songNum].hasIntro && !skipIntroIn)
            {
                // Scheduling scheduledPlayStartDelay ahead lets the intro start precisely on the
                // DSP clock. The intro is muted for half that delay.
                StartCoroutine(ScheduledUnmute(audioSourceIntro));
                audioSourceIntro.PlayScheduled(AudioSettings.dspTime + scheduledPlayStartDelay);
                audioSourceIntro.SetScheduledEndTime(AudioSettings.dspTime + scheduledPlayStartDelay + audioSourceIntro.clip.length - songList[songNum].overlapTime / 2.0F);
                bodyScheduledDSPTime = AudioSettings.dspTime + scheduledPlayStartDelay + audioSourceIntro.clip.length - songList[songNum].overlapTime / 2.0F;

                StartCoroutine(ScheduledUnmute(audioSourceBody));
                // For some reason I have to schedute both the body and intro here even though the body's scheduled end time is the same as
                // the intro's start time??? Really weird.
                audioSourceBody.PlayScheduled(bodyScheduledDSPTime);
                audioSourceBody.time = songList[songNum].overlapTime / 2.0F;
                currentSongIntroPlaying = true;
            }
            else
            {
                // With no intro, the body alone starts after the delay.
                bodyScheduledDSPTime = AudioSettings.dspTime + scheduledPlayStartDelay;
                StartCoroutine(ScheduledUnmute(audioSourceBody));
                audioSourceBody.PlayScheduled(bodyScheduledDSPTime);

                if (chosenStartPos > 0)
                {
                    audioSourceBody.time = songList[songNum].alternateStartTimes[chosenStartPos-1];
                    // Restarts beat counting one period after the chosen start position.
                    nextBeatSample = audioSourceBody.timeSamples + samplePeriod;
                    fadeInTime = fadeInTimeRandomPos;
                    StartCoroutine("FadeInMusicCoroutine");
                }
                currentSongIntroPlaying = false;
            }
        }
        else
        {
            print("Error: Trying to access song memory address that doesn't exist");
        }
    }

    /// <summary>
    /// Mutes for half the start delay, for example 0.0025 s with the default 0.005 s.
    /// </summary>
    public IEnumerator ScheduledUnmute(AudioSource audioSourceIn)
    {
        audioSourceIn.mute = true;
        yield return new WaitForSeconds(scheduledPlayStartDelay / 2.0F);
        audioSourceIn.mute = false;
    }

    /// <summary>
    /// A pending fade and a pending start are always cancelled. A new song starts only if
    /// repeatable is set, the song differs, or nothing is playing, so the same song keeps playing
    /// otherwise. Arguments are passed through fields because a coroutine started by name takes no
    /// parameters.
    /// </summary>
    public void PlaySongWithFade(int songNum, bool startDelay, bool repeatable, bool randomPosIn, bool skipIntroIn)
    {
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }

        StopCoroutine("PlaySongWithFadeCoroutine");
        if (repeatable || songNum != currentSong || (!audioSourceIntro.isPlaying && !audioSourceBody.isPlaying))
        {
            StopCoroutine("FadeInMusicCoroutine");
            nextSongNum = songNum;
            nextStartDelay = startDelay;
            startRandomPos = randomPosIn;
            skipIntro = skipIntroIn;
            StartCoroutine("PlaySongWithFadeCoroutine");
        }

    }

    public IEnumerator PlaySongWithFadeCoroutine()
    {

        // A different song fades the old one out; the same song is cut at once so it restarts from
        // the top.
        if (nextSongNum != currentSong)
        {
            FadeMusic();
        }
        else
        {
            StopMusic();
        }

        // With a start delay, the old song fades for the full defaultFadeTime before the new one
        // starts. Without it, StopMusic cuts the fade off at once.
        if (nextStartDelay)
        {
            yield return new WaitForSeconds(defaultFadeTime);
            StopCoroutine(fadeCoroutine);
        }
        StopMusic();
        PlaySong(nextSongNum, startRandomPos, skipIntro);
    }

    /// <summary>
    /// Switches the active sources to the chosen song and resets positions, tempo and counters.
    /// ResetPitch relies on current_bpm already equalling base_bpm, and the sample period needs the
    /// new body clip. The first beat is set one period in, for example at sample 22050 for 120 bpm
    /// at 44100 Hz.
    /// </summary>
    private void SetSongParams(int songNum)
    {
        currentSong = songNum;
        audioSourceIntro = songList[currentSong].audioSourceIntro;
        audioSourceBody = songList[currentSong].audioSourceBody;
        audioSourceIntro.time = 0;
        audioSourceBody.time = 0;
        base_bpm = songList[currentSong].bpm;
        current_bpm = base_bpm;
        last_bpm = base_bpm;
        currentSample = 0;
        prevSample = 0;
        currentBeat = 0;
        beatFiredThisUpdate = false;
        currentSongIntroPlaying = false;
        ResetPitch();
        CalculateSamplePeriod();
        nextBeatSample = currentSample + samplePeriod;

        AdjustMusicVolume();
    }

    private void BeatSyncer()
    {
        if (delegateEveryBeat != null)
        {
            delegateEveryBeat();
        }
    }

    /// <summary>
    /// Pauses all audio through the global listener, not just these sources.
    /// </summary>
    public void PauseMusic()
    {
        AudioListener.pause = true;
    }

    public void RestartMusic()
    {
        AudioListener.pause = false;
    }

    public void StopMusic()
    {
        audioSourceIntro.Stop();
        audioSourceBody.Stop();
    }

    public void FadeMusic()
    {
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }
        fadeCoroutine = FadeMusicCoroutine(defaultFadeTime);
        StartCoroutine(fadeCoroutine);
    }


    public void FadeMusic(float fadeTime)
    {
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }
        fadeCoroutine = FadeMusicCoroutine(fadeTime);
        StartCoroutine(fadeCoroutine);
    }
    
    /// <summary>
    /// Keeps its own references to the sources, so a fade keeps acting on the old song after
    /// SetSongParams swaps the fields. The fade is linear: a volume of 0.8 over 2 s drops by 0.4
    /// per second, and both sources stop at 0.
    /// </summary>
    public IEnumerator FadeMusicCoroutine(float fadeTime)
    {
        AudioSource fadeAudioSourceIntro = audioSourceIntro;
        AudioSource fadeAudioSourceBody = audioSourceBody;
        float currentVolume = fadeAudioSourceIntro.volume;
        float fadeRate = currentVolume / fadeTime;

        while (currentVolume > 0)
        {
            currentVolume -= fadeRate * Time.deltaTime;
            fadeAudioSourceIntro.volume = currentVolume;
            fadeAudioSourceBody.volume = currentVolume;
            yield return null;
        }
        fadeAudioSourceIntro.Stop();
        fadeAudioSourceBody.Stop();
    }

    public void PlaySongFadeIn(int songNum, bool repeatable)
    {
        if (repeatable || songNum != currentSong || (!audioSourceIntro.isPlaying && !audioSourceBody.isPlaying))
        {
            StopCoroutine("FadeInMusicCoroutine");
            PlaySong(songNum, false, false);
            // Set before the fade coroutine starts because the coroutine reads it for the target
            // volume. Its first step sets the volume to 0, overriding the full volume that
            // PlaySong applied.
            fadeInSongNum = songNum;
            fadeInTime = fadeInTimeMenu;
            StartCoroutine("FadeInMusicCoroutine");
        }
    }

    public IEnumerator FadeInMusicCoroutine()
    {
        AudioSource fadeAudioSourceIntro = audioSourceIntro;
        AudioSource fadeAudioSourceBody = audioSourceBody;
        float targetVolume = gameGrid.gameOptions.gameData.musicVolumeMod * songList[fadeInSongNum].baseVolume;
        float currentVolume = 0;
        float startTime = Time.time;

        // Log function with xscale defined by fadeInTime
        float logXscale = 1/fadeInTime;
        while (currentVolume < targetVolume)
        {
            // Volume is target × log2(1 + 3t/T) / 2, where T is fadeInTime. It reaches half the
            // target at t = T/3 and the full target at t = T, when log2(4) / 2 = 1.
            currentVolume = targetVolume * Mathf.Log(1F + logXscale * (Time.time - startTime)*3, 2)/2; 
            if (currentVolume > targetVolume)
            {
                currentVolume = targetVolume;
            }

            fadeAudioSourceIntro.volume = currentVolume;
            fadeAudioSourceBody.volume = currentVolume;

            yield return null;
        }
    }
    

    public void AdjustMusicVolume()
    {
        // The player's music volume setting scales the song's base volume, and both sources use
        // the same result.
        audioSourceIntro.volume = gameGrid.gameOptions.gameData.musicVolumeMod * songList[currentSong].baseVolume;
        audioSourceBody.volume = audioSourceIntro.volume;
    }
}
