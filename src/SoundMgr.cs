/*
 * Central audio player: a lazily created singleton that spawns the "SoundMgr" prefab from
 * Resources on first use and keeps it across scene loads. Background music on bgMusic fades in and
 * out with DOTween and respects GlobalData.IsMusicOn. One-shot effects on audioSrc are loaded from
 * Resources under "Sound/" plus a clip-name constant, cached by path, and respect IsSoundOn; music
 * and effects share one volume.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class SoundMgr : MonoBehaviour
{

    //按钮音效
    public const string btnName = "button";
    //获得金币
    public const string coinName = "coin";
    //结算音效
    public const string finishName = "finalmg";
    //皮肤商店解锁
    public const string shopUnlockName = "unlock";
    //获得积分
    public const string getScoreName = "point";
    //落水
    public const string dropWaterName = "splash";
    //花洒
    public const string spineName = "error";
    //蝴蝶
    public const string springName = "bumper";

    private const string soundPath = "Sound/";

    private static SoundMgr instance;

    public AudioSource bgMusic;

    //背景音乐的剪辑：停止时会清空 bgMusic.clip，播放时再设置回去
    private AudioClip bgClip;

    public AudioSource audioSrc;

    [Range(0, 1)]
    public float volume = 1;//音量

    //音乐字典，以名称存储
    private Dictionary<string, AudioClip> clipDictionary = new Dictionary<string, AudioClip>();

    //获取音乐
    private AudioClip getClip(string path)
    {
        // A path that fails to load is cached as null, so later calls log the error again without
        // retrying the load.
        if (!clipDictionary.ContainsKey(path))
        {
            //加载音频剪辑
            AudioClip clip = Resources.Load<AudioClip>(path);
            //添加到字典中
            clipDictionary.Add(path, clip);
        }
        //判断是否正确加载
        if (clipDictionary[path] == null)
        {
            Debug.LogError("音效 " + path + " 不存在");
        }
        return clipDictionary[path]; //返回 Clip 对象
    }

    void Awake()
    {
        // Stopping clears bgMusic.clip, so the prefab's clip is kept here for PlayMusic to put
        // back.
        bgClip = bgMusic.clip;
    }

    //实例化静态....
    public static SoundMgr Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = Instantiate(Resources.Load("SoundMgr")) as GameObject;
                instance = go.GetComponent<SoundMgr>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    //播放或停止背景音乐
    public void PlayMusic(bool play = true)
    {
        // The music setting applies to both directions: with music off, neither starting nor
        // stopping does anything.
        if (!GlobalData.Instance.IsMusicOn)
        {
            return;
        }
        if (play)
        {
            // Starts at volume 0 and fades up to volume over 0.5 s after a 0.2 s delay; a track
            // that is already playing is left alone.
            if (!bgMusic.isPlaying)
            {
                bgMusic.clip = bgClip;
                bgMusic.volume = 0;
                bgMusic.Play();
                bgMusic.DOFade(volume, 0.5f).SetDelay(0.2f);
            }
        }
        else
        {
            bgMusic.DOFade(0, 0.5f).OnComplete(() =>
            {
                bgMusic.Stop();
                bgMusic.clip = null;
            });
        }
    }

    /// <summary>
    /// Ducks the music to 0.1 or fades it back to volume over 0.5 s, without checking the music
    /// setting.
    /// </summary>
    public void MusicDown(bool isDown)
    {
        if (isDown)
        {
            bgMusic.DOFade(0.1f, 0.5f).SetEase(Ease.Linear);
        }
        else
        {
            bgMusic.DOFade(volume, 0.5f).SetEase(Ease.Linear);
        }
        
    }

    public void PlaySound(string clipName)
    {
        if (!GlobalData.Instance.IsSoundOn)
        {
            return;
        }
        // Each one-shot is scaled by volume.
        audioSrc.PlayOneShot(getClip(soundPath + clipName), volume);
    }

    public void PlayBtnSound()
    {
        PlaySound(btnName);
    }
}
