/*
 * Holds the player's Health and Mind totals. Awake puts this instance in the static INSTANCE.
 * ChangeHealth and ChangeMind add a delta, which may be negative and is never clamped, then write
 * the new total into that value's Text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家属性管理类
/// </summary>
public class AttributesManager : MonoBehaviour
{
    public static AttributesManager INSTANCE;

    //健康值
    public int Health;

    //理智值
    public int Mind;

    public Text HealthText;

    public Text MindText;

    private void Awake()
    {
        INSTANCE = this;
    }

    /// <summary>
    /// 修改健康值
    /// </summary>
    public void ChangeHealth(int value)
    {
        Health += value;
        HealthText.text = Health.ToString();
    }

    /// <summary>
    /// 修改理智值
    /// </summary>
    public void ChangeMind(int value)
    {
        Mind += value;
        MindText.text = Mind.ToString();
    }
}
