/*
 * Shows a narration line by index and plays its clip through one AudioSource, with Awake
 * publishing the instance through TriggerManager. TriggerMeta reads MetaInfo first, so an index
 * out of range throws before any audio changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 旁白触发管理类
/// </summary>
public class MetaTriggerManager : MonoBehaviour
{
    public static MetaTriggerManager TriggerManager;

    //旁白文本
    public string[] MetaInfo;

    public Text MetaText;

    public AudioSource MetaAudio;

    private void Awake()
    {
        TriggerManager = this;
    }

    /// <summary>
    /// 显示旁白并播放语音
    /// </summary>
    public void TriggerMeta(int index, AudioClip sound)
    {
        MetaText.text = MetaInfo[index];
        //停止正在播放的语音，避免重叠
        if (MetaAudio.isPlaying)
        {
            MetaAudio.Stop();
        }
        MetaAudio.clip = sound;
        MetaAudio.Play();
    }
}
