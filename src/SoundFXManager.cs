/*
 * Puts the most recently awakened instance in a static field, through which other scripts play the
 * button sound effect held in BtnFX.
 */
using UnityEngine;

/// <summary>
/// 音效管理类
/// </summary>
public class SoundFXManager : MonoBehaviour
{
    public static SoundFXManager GetSoundFXManager;

    //按钮音效
    public AudioSource BtnFX;

    private void Awake()
    {
        GetSoundFXManager = this;
    }

    /// <summary>
    /// 播放按钮音效
    /// </summary>
    public void PlayeBtnFX()
    {
        BtnFX.Play();
    }
}
