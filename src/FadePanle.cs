using UnityEngine;

public class FadePanle : MonoBehaviour
{
    /// <summary>
    /// 组件渐变模式
    /// </summary>
    public enum FadeAlphaMode
    {
        Out,
        In
    }

    /// <summary>
    /// 组件透明度组件
    /// </summary>
    public CanvasGroup Canvas_Group;

    /// <summary>
    /// UI渐变模式
    /// </summary>
    public FadeAlphaMode AlphaMode;

    /// <summary>
    /// Alpha change per real second; at 2 a full fade takes 0.5 seconds. Unscaled time lets fades
    /// run while timeScale is 0.
    /// </summary>
    public float speed;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        //获取组件透明度组件
        Canvas_Group = GetComponent<CanvasGroup>();
        
        if (Canvas_Group != null)
        {
            //初始化设置为0
            Canvas_Group.alpha = 0;
        }
    }

    // This function is called when the object becomes enabled and active.
    private void OnEnable()
    {
        // Every enable restarts from transparent and fades in, so Open on an already active panel
        // does not restart the fade.
        if (Canvas_Group != null)
        {
            Canvas_Group.alpha = 0;
        }
        //设定当前渐变模式为In
        AlphaMode = FadeAlphaMode.In;
    }

    // This function is called when the behaviour becomes disabled.
    private void OnDisable()
    {

    }

    /// <summary>
    /// 打开显示窗口
    /// </summary>
    public void Open()
    {
        //显示淡入淡出组件
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭显示窗口
    /// </summary>
    public void Close()
    {
        //调用淡出效果
        AlphaMode = FadeAlphaMode.Out;
    }

    /// <summary>
    /// 关闭显示窗口
    /// </summary>
    private void ClosePanle()
    {
        //关闭
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        FadeAlphaPanle(Canvas_Group, AlphaMode);
    }

    private void FixedUpdate()
    {
        
    }

    /// <summary>
    /// UI淡入淡出
    /// </summary>
    /// <param name="canvasGroup">显示的组件透明度组件</param>
    /// <param name="Mode">淡入淡出模式</param>
    private void FadeAlphaPanle(CanvasGroup canvasGroup, FadeAlphaMode Mode)
    {
        switch (Mode)
        {
            case FadeAlphaMode.Out:
                canvasGroup.alpha -= speed * Time.unscaledDeltaTime;
                // The panel deactivates itself once fully transparent; OnEnable resets the mode to
                // In for the next opening.
                if (canvasGroup.alpha <= 0)
                {
                    gameObject.SetActive(false);
                }
                break;
            case FadeAlphaMode.In:
                // Alpha is clamped to 1 by CanvasGroup, so the check only stops needless writes.
                if (canvasGroup.alpha < 1)
                {
                    canvasGroup.alpha += speed * Time.unscaledDeltaTime;
                }
                break;
        }
    }
}
