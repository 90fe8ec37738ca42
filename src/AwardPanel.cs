/*
 * Writes the three given strings, an ending trophy's name, number and time, into AwardName,
 * AwardNum and AwardTime in one call, and keeps no other state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结局奖杯信息窗口
/// </summary>
public class AwardPanel : MonoBehaviour
{
    public Text AwardName;

    public Text AwardNum;

    public Text AwardTime;

    /// <summary>
    /// 显示结局名、编号和达成日期
    /// </summary>
    public void ShowAward(string Name, string Num, string Time)
    {
        AwardName.text = Name;
        AwardNum.text = Num;
        AwardTime.text = Time;
    }
}
