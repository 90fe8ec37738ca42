/*
 * Fades the item-gain prompt out, then deactivates it 1.5 seconds later.
 */
using UnityEngine;
/// <summary>
/// 获取道具窗口封装类
/// </summary>
public class GetItemInfoPanle : FadePanle
{
    public void Close()
    {
        AlphaMode = FadeAlphaMode.Out;
        Invoke("ClosePanle", 1.5f);
    }
}
