using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 第一关旁白管理类
/// </summary>
public class Meta1Manager : MonoBehaviour
{
    public static Meta1Manager Get1Manager;

    //旁白文本
    public Text MetaText;

    //旁白语音
    public AudioSource MetaAudio;

    //玩家操作按钮
    public GameObject CtrlButtons;

    private void Awake()
    {
        Get1Manager = this;
    }

    /// <summary>
    /// 旁白说话
    /// </summary>
    public void Metaing()
    {
        MetaAudio.Play();
    }

    /// <summary>
    /// 结束第一关，隐藏操作按钮
    /// </summary>
    public void EndMeta1()
    {
        CtrlButtons.SetActive(false);
    }
}
