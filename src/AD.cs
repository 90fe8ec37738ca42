/*
 * Keeps the most recently awakened instance in a static field, so other scripts can show an ad
 * through it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 广告管理类
/// </summary>
public class AD : MonoBehaviour
{
    public static AD GetAD;

    private void Awake()
    {
        GetAD = this;
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowAd()
    {
        Advertisement.Show();
    }
}
