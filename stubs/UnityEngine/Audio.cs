// Stand-in for Unity's audio (UnityEngine is a host program, not rebuilt here): no sound is made; a source
// is a clock that runs through its clip's samples at the dsp time the host advances.
using System;

namespace UnityEngine
{
	public static class AudioSettings
	{
		public static double dspTime;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioClip : Object
	{
		public int samples;
		public int channels;
		public int frequency;
		float[] data;

		public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.channels = channels;
			clip.frequency = frequency;
			clip.data = new float[lengthSamples * channels];
			return clip;
		}

		public bool SetData(float[] samplesIn, int offsetSamples)
		{
			Array.Copy(samplesIn, 0, data, offsetSamples * channels, Math.Min(samplesIn.Length, data.Length - offsetSamples * channels));
			return true;
		}

		internal float Sample(int index, int channel)
		{
			return index < 0 || index >= samples ? 0f : data[index * channels + channel];
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool ignoreListenerPause;
		bool playing;
		double position;
		double scheduledStart;
		double scheduledEnd = double.MaxValue;

		public bool isPlaying { get { return playing; } }

		public float time
		{
			get { return (float)position; }
			set { position = value; }
		}

		public int timeSamples
		{
			get { return clip == null ? 0 : (int)(position * clip.frequency); }
			set { position = clip == null ? 0.0 : (double)value / clip.frequency; }
		}

		public void Play()
		{
			PlayScheduled(AudioSettings.dspTime);
		}

		public void PlayScheduled(double time)
		{
			if (playing && scheduledStart <= AudioSettings.dspTime)
			{
				position = 0.0;
			}
			playing = true;
			scheduledStart = time;
			scheduledEnd = double.MaxValue;
		}

		public void SetScheduledEndTime(double time)
		{
			scheduledEnd = time;
		}

		public void Stop()
		{
			playing = false;
			position = 0.0;
		}

		// The last samples.Length samples played up to the current position, at the source's volume.
		public void GetOutputData(float[] samples, int channel)
		{
			int end = timeSamples;
			for (int i = 0; i < samples.Length; i++)
			{
				samples[i] = playing && !mute && clip != null ? clip.Sample(end - samples.Length + i, channel) * volume : 0f;
			}
		}

		// Host: moves the position over the dsp time from before to after.
		internal void Advance(double before, double after)
		{
			if (!playing || clip == null || (AudioListener.pause && !ignoreListenerPause))
			{
				return;
			}
			double from = Math.Max(before, scheduledStart);
			double to = Math.Min(after, scheduledEnd);
			if (to > from)
			{
				position += (to - from) * pitch;
				if (position >= clip.length)
				{
					if (loop)
					{
						position %= clip.length;
					}
					else
					{
						Stop();
					}
				}
			}
			if (after >= scheduledEnd)
			{
				Stop();
			}
		}
	}
}
