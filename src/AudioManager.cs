/*
 * Plays sound through two sources: looping clips go to Music and the rest to Effect, each
 * replacing that source's clip. The saved switch, which is on when never set, mutes both at Awake
 * and on each change.
 */
using UnityEngine;

/// <summary>
/// 音效和音乐：循环的片段作为音乐播放
/// </summary>
public class AudioManager : MonoBehaviour
{
    static AudioManager instance;
    public AudioClip[] Clips;
    public AudioSource Effect;
    public AudioSource Music;

    void Awake()
    {
        instance = this;
        Effect.mute = !Switch;
        Music.mute = !Switch;
    }

    public static void Play(int id, bool loop = false)
    {
        // Needs Awake to have run first, because instance is set there.
        AudioSource source = loop ? instance.Music : instance.Effect;
        source.clip = instance.Clips[id];
        source.loop = loop;
        source.Play();
    }

    /// <summary>
    /// 声音开关，关闭时音乐和音效都静音
    /// </summary>
    public static bool Switch
    {
        get
        {
            return PlayerPrefs.GetInt("Sound", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("Sound", value ? 1 : 0);
            instance.Effect.mute = !value;
            instance.Music.mute = !value;
        }
    }
}
