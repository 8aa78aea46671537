using UnityEngine;

public class MicroPhoneInput : Singleton<MicroPhoneInput>
{
    private const int SampleCount = 128;

    private AudioClip clip;
    private float[] samples = new float[SampleCount];

    /// <summary>
    /// Peak of the latest 128 samples: 0 is silence and 100 is full scale.
    /// </summary>
    public float Volume
    {
        get
        {
            if (clip == null)
            {
                // A 1 s clip that the microphone keeps overwriting in a loop.
                clip = Microphone.Start(null, true, 1, 44100);
            }
            // GetData wraps, so a block that straddles the loop point is read whole; before any
            // sound has come in, the clip holds silence.
            clip.GetData(samples, (Microphone.GetPosition(null) - SampleCount + clip.samples) % clip.samples);

            float peak = 0;
            for (int i = 0; i < SampleCount; i++)
            {
                peak = Mathf.Max(peak, Mathf.Abs(samples[i]));
            }
            return peak * 100;
        }
    }
}
