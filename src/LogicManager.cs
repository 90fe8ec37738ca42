using UnityEngine;

/// <summary>
/// 游戏逻辑管理类
/// </summary>
public class LogicManager : MonoBehaviour
{
    public static LogicManager LogicManagerIns;

    /// <summary>
    /// 房间文本是否已打字完毕（完毕后打字音效保持暂停）
    /// </summary>
    public bool IsTypeDown;

    /// <summary>
    /// 当前要播放的彩蛋视频编号
    /// </summary>
    public string EggCode;

    private void Awake()
    {
        LogicManagerIns = this;
    }
}
