/*
 * Loads sprites by name from Resources, with player art under Player/ and interface art under UI/.
 */
using UnityEngine;

public class ImageLib : MonoSingleton<ImageLib>
{
    public Sprite GetPlayerImg(string name)
    {
        return Resources.Load<Sprite>("Player/" + name);
    }

    public Sprite GetUIImg(string name)
    {
        return Resources.Load<Sprite>("UI/" + name);
    }
}
