// Stand-in for Unity's audio (UnityEngine): AudioSource prints each clip it starts; AudioClip holds WAV samples;
// Microphone is a device stand-in whose clip is fed from the WAV file that the player names, advancing with game time.
using System;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float[] data = new float[0];
        public int frequency = 44100;
        public int samples => data.Length;

        /// <summary>
        /// Reads from offsetSamples on, wrapping round as a looping clip does.
        /// </summary>
        public bool GetData(float[] buffer, int offsetSamples)
        {
            for (int i = 0; i < buffer.Length; i++) buffer[i] = data.Length == 0 ? 0 : data[(offsetSamples + i) % data.Length];
            return true;
        }

        // 16-bit PCM; the first channel.
        internal static AudioClip FromWav(byte[] b)
        {
            var clip = new AudioClip();
            int channels = 1;
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(b, i + 10);
                    clip.frequency = BitConverter.ToInt32(b, i + 12);
                }
                else if (id == "data")
                {
                    int n = Math.Min(BitConverter.ToInt32(b, i + 4), b.Length - i - 8) / 2 / channels;
                    clip.data = new float[n];
                    for (int k = 0; k < n; k++) clip.data[k] = BitConverter.ToInt16(b, i + 8 + k * 2 * channels) / 32768f;
                }
            }
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"♪ {name} plays {clip?.name} (volume {volume:0.##})");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine($"♪ {name} stops");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) Console.WriteLine($"♪ {name} plays {clip.name}");
        }

        // Called by the DOTween stand-in when a fade ends.
        internal void Faded()
        {
            Console.WriteLine($"♪ {name} volume {volume:0.##}");
        }
    }

    public static class Microphone
    {
        static AudioClip clip, source;
        static long written, sourceStart;

        /// <summary>
        /// The WAV file that feeds the microphone from now on, looping; null for silence.
        /// </summary>
        public static void Feed(string wavFile)
        {
            Fill();
            source = wavFile == null ? null : AudioClip.FromWav(File.ReadAllBytes(wavFile));
            sourceStart = written;
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = new AudioClip { name = "Microphone", frequency = frequency, data = new float[lengthSec * frequency] };
            written = (long)(Player.now * frequency);
            return clip;
        }

        public static int GetPosition(string deviceName)
        {
            Fill();
            return clip == null ? 0 : (int)(written % clip.samples);
        }

        static void Fill()
        {
            if (clip == null) return;
            for (long end = (long)(Player.now * clip.frequency); written < end; written++)
            {
                long n = (written - sourceStart) * (source?.frequency ?? 1) / clip.frequency;
                clip.data[written % clip.samples] = source == null || source.samples == 0 ? 0 : source.data[n % source.samples];
            }
        }

        internal static void Reset()
        {
            source = null;
            written = sourceStart = 0;
            if (clip != null) Array.Clear(clip.data);
        }
    }
}
