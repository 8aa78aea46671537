using UnityEngine;

public class MicroPhoneInput : Singleton<MicroPhoneInput>
{
    private const int SampleCount = 128;

    private AudioClip clip;
    private float[] samples = new float[SampleCount];
    private bool looped = false;
    private int lastPosition = 0;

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
            int position = Microphone.GetPosition(null);
            if (position < lastPosition)
            {
                looped = true;
            }
            lastPosition = position;

            int offset = position - SampleCount;
            if (offset < 0)
            {
                if (!looped)
                {
                    return 0;
                }
                // GetData wraps, so a block that straddles the loop point is read whole.
                offset += clip.samples;
            }
            clip.GetData(samples, offset);

            float peak = 0;
            for (int i = 0; i < SampleCount; i++)
            {
                peak = Mathf.Max(peak, Mathf.Abs(samples[i]));
            }
            return peak * 100;
        }
    }
}
