/*
 * Runs the pause dialog that asks before returning to the main menu. Enabling it freezes scaled
 * time and pauses TypeFx. Close undoes that, resets the press counter and the prompt text, and
 * hides the dialog, while BackMainMenu restarts time and loads scene 0. Fake is a joke button:
 * each press picks a message for BackText from FakeNum, the count of presses since the last Close,
 * with vibrations, AD.GetAD.ShowAd calls and the Enought object along the way. When FakeNum
 * reaches 2030 (the 2031st press) it loads scene 8 instead. FakeNum and BackText are the state
 * that Close and Fake share.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BackMenu : MonoBehaviour
{
    public AudioSource Music;
    public AudioSource TypeFx;
    public Text BackText;
    /// <summary>
    /// Counts presses already handled since the last Close. Fake reads it before incrementing, so
    /// the first press sees 0 and the 2031st press sees 2030.
    /// </summary>
    public int FakeNum = 0;
    /// <summary>
    /// This class only ever activates Enought, for FakeNum 2023 and for 2025 through 2029. Neither
    /// Close nor anything else here hides it again.
    /// </summary>
    public GameObject Enought;
    /// <summary>
    /// Setting Time.timeScale to 0 stops scaled time, including physics, animations and Invoke
    /// timers, while the dialog is open. UI button events still arrive, which is how Close and Fake
    /// get called. TypeFx is paused first and then paused again in a loop for as long as it still
    /// reports playing.
    /// </summary>
    void OnEnable()
    {
        TypeFx.Pause();
        Time.timeScale = 0;
        if(TypeFx.isPlaying)
        {
           while(TypeFx.isPlaying)
           {
                TypeFx.Pause();
                if(!TypeFx.isPlaying)
                {
                    break;
                }
           }
        }
        
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Reverses OnEnable: it resumes Music, resumes TypeFx only while
    /// LogicManager.LogicManagerIns.IsTypeDown is false, restores normal time and deactivates the
    /// dialog. Resetting FakeNum and the prompt here means the next time the dialog opens, the Fake
    /// sequence starts again from its first message.
    /// </summary>
    public void Close()
    {
        Music.UnPause();
        if (!LogicManager.LogicManagerIns.IsTypeDown)
        {
            TypeFx.UnPause();
        }
        FakeNum = 0;
        // Puts back the return-to-menu prompt, because Fake overwrites BackText on every press.
        BackText.text = "你确定要返回主菜单嘛？\n(游戏进度无法保存哦)";
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Each press plays the button sound, sets BackText from the current FakeNum, and only at the
    /// end increments FakeNum. Values 0 to 14 go through the switch. Larger values go through a
    /// block where broad range messages are written first and exact-value checks below may
    /// overwrite them, so for any count the last matching assignment is what shows.
    /// </summary>
    public void Fake()
    {
        SoundFXManager.GetSoundFXManager.PlayeBtnFX();
        // Each value from 0 to 14 has its own fixed message, and none of the checks after the
        // switch fire for these values.
        switch(FakeNum)
        {          
            case 0:
                BackText.text = "点最左边的确定\n你点中间的干啥玩意\n想好了啊\n返回的话\n游戏进度可没法保存啊";
                break;
            case 1:
                BackText.text = "都跟你说了\n点左边的\n还点中间的\n干啥玩意";
                break;
            case 2:
                BackText.text = "听不懂我说的话？\n点左边的！！！";
                break;
            case 3:
                BackText.text = "。。。。。。？\n你有毒？？？";
                break;
            case 4:
                BackText.text = "一直点我好玩吗？？？";
                break;
            case 5:
                BackText.text = "兄台。。。。\n你点够了没？";
                break;
            case 6:
                BackText.text = "好啦好啦\n你不要点了";
                break;
            case 7:
                BackText.text = "行啦行啦\n你别再点了了";
                break;
            case 8:
                BackText.text = "不要再点了\n你听不懂啊!";
                break;
            case 9:
                BackText.text = "差不多得了\n你点什么点啊！！";
                break;
            case 10:
                BackText.text = "！！！！！\n要玩点左边！\n不要玩了点右边！！\n点我干啥？好玩啊！！！？？？";
                break;
            case 11:
                BackText.text = "MDZZ\n.。。。。。\n。。。。。。。。。。。。。。。。。。\n。。。。。。。。。。。。。。";
                break;
            case 12:
                BackText.text = "！！！！！！！！！！！！！！！！！！！！！！！！！！！\n！！！！！！！！！！！！！！！！！！！！！\n！！！！！！！！！！！！！！！！！！！\n！！！！！！！！！！！！！！！！！！";
                break;
            case 13:
                BackText.text = "你这是非要点我的意思咯？";
                break;
            case 14:
                BackText.text = "我看你还能按多少下";
                break;
        }
        // From 15 up to 1999, one of the five range checks always writes a text that includes the
        // live count. For example, FakeNum 37 gives "你已经按了37下".
        if (FakeNum > 14)
            {
                if(FakeNum < 100)
                {
                    BackText.text = "你已经按了" + FakeNum + "下";
                }
                if(FakeNum >=100 && FakeNum < 500)
                {
                    BackText.text = "你累不累啊\n你按了" + FakeNum + "下";
                }
                if(FakeNum >= 500 && FakeNum < 1000)
                {
                    BackText.text = "你看你都按了这么多下了↓\n" + FakeNum;
                }
                if(FakeNum >=1000 && FakeNum < 1500)
                {
                    BackText.text = "不要再按了\n" + FakeNum + "\n再按下去\n系统会错误的！";
                }
                // From 2000 on, no range check applies. A count with no exact check below, such as
                // 2005 or 2024, leaves the text from the previous press on screen.
                if(FakeNum >= 1500 && FakeNum < 2000)
                {
                    BackText.text = "[系统错误]\n" + FakeNum;
                }
            // Exact-value checks run after the range checks, so they win. At FakeNum 20 the first
            // range has already written the count text, and this assignment replaces it within the
            // same press. Moving these checks above the ranges would hide every one of them
            // between 15 and 1999.
            if(FakeNum == 20)
                {
                    BackText.text = "你怕是有毒...";
                }
            if(FakeNum == 21)
                {
                    BackText.text = "哎~~~~~~";
                }
            if(FakeNum == 22)
                {
                    BackText.text = "你真的很无聊";
                }
            if(FakeNum == 23)
                {
                    BackText.text = "你按够了没有？";
                // Handheld.Vibrate triggers a short device vibration. It is called on selected
                // presses only, alongside the new text.
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 24)
                {
                    BackText.text = "你按够了没有？？";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 50)
                {
                    BackText.text = "怎么会有这么无聊的人";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 60)
                {
                    BackText.text = "兄弟，按累了吧，看一下广告？";
                    // Within this method, AD.GetAD.ShowAd is called only at FakeNum 60, 86 and
                    // 2018.
                    AD.GetAD.ShowAd();
                }
            if(FakeNum == 61)
                {
                    BackText.text = "人家也是要恰饭的嘛。。。。";
                    
                }
            if(FakeNum == 62)
                {
                    BackText.text = "人家也是要恰饭的嘛。。。。";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 63)
                {
                    BackText.text = "人家也是要恰饭的嘛。。。。";
                    
                }
            if(FakeNum == 64)
                {
                    BackText.text = "看TAPTAP上评论，说这玩意可以按到5000下";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 65)
                {
                    BackText.text = "你信嘛？";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 66)
                {
                    BackText.text = "我觉得你就是要杠在这里了";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 67)
                {
                    BackText.text = "你就是非得要按到底，看看会发生什么";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 68)
                {
                    BackText.text = "行吧，你按吧";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 69)
                {
                    BackText.text = "接着按，别停哦";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 70)
                {
                    BackText.text = "我看你还能按多久";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 71)
                {
                    BackText.text = "哎哎哎~~";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 72)
                {
                    BackText.text = "停一下！";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 73)
                {
                    BackText.text = "帮我个忙！";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 74)
                {
                    BackText.text = "待会我再放个广告！";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 75)
                {
                    BackText.text = "你只要帮我点击下载广告的里的app";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 76)
                {
                    BackText.text = "下载完之后删掉就行，嘻嘻嘻~~";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 77)
                {
                    BackText.text = "广告商，按照下载量计费的";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 78)
                {
                    BackText.text = "所以。。。嘻嘻嘻";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 79)
                {
                    BackText.text = "帮个忙啦";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 80)
                {
                    BackText.text = "帮个忙啦，我知道你人最好了";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 81)
                {
                    BackText.text = "长的又帅";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 82)
                {
                    BackText.text = "是吧";
                    UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 83)
                {
                    BackText.text = "那我。。放广告咯？";
                    UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 84)
                {
                    BackText.text = "3";
                    UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 85)
                {
                    BackText.text = "2";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 86)
                {
                    BackText.text = "1";
                    AD.GetAD.ShowAd();
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 90)
                {
                    BackText.text = "继续继续";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 100)
                {
                    BackText.text = "你也是够无聊的...";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 101)
                {
                    BackText.text = "累不累?";
                }
            // The 100 to 499 range has already written its text for these counts, and this check
            // overrides it. At FakeNum 120 the screen shows "你看看你都按了120下了，停一下吧！".
            if(FakeNum > 101 && FakeNum < 150)
                {
                    BackText.text = "你看看你都按了" + FakeNum + "下了，停一下吧！";
                }
            if(FakeNum == 150)
                {
                    BackText.text = "累吧？";
                }
            if(FakeNum == 200)
                {
                    BackText.text = "。。。。。按我很有意思哦？？";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 300)
                {
                    BackText.text = "按接着按？";
                }
            // At 500 the 500 to 999 range writes its text first and this exact match replaces it.
            // 501, 1000 and 1500 work the same way with their own ranges.
            if(FakeNum == 500)
                {
                    BackText.text = "小伙子很有耐心啊...";
                }
            if(FakeNum == 501)
                {
                    BackText.text = "累不累啊？,咱别安了好吧";
                }
            if(FakeNum == 700)
                {
                    BackText.text = "手很累吧？\n咱放弃了好吧？";
                }
            if(FakeNum == 800)
                {
                    BackText.text = "我跟你说\n你要这么按下去后面几千下，我都会有文字";
                }
            if(FakeNum == 801)
                {
                    BackText.text = "差不多就别按了\n可以不？";
                }
            if(FakeNum == 1000)
                {
                    BackText.text = "。。。。。。\n你赢了好吧。。。。。。。";
                }
            if(FakeNum == 1200)
                {
                    BackText.text = "我真的服了\n别按了~~~~！！！！！！！！！！";
                }
            if(FakeNum == 1300)
                {
                    BackText.text = "你这样按下去没结果的\n别按了~~~~！！！！！！！！！！";
                }
            if(FakeNum == 1500)
                {
                    BackText.text = "小伙子你是真的闲\n求求你别按了~~~";
                }
            if(FakeNum == 1700)
                {
                    BackText.text = "求求你别按了~~~！！！！\n你不累嘛？";
                UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 1900)
                {
                    BackText.text = "行了！我看你是非得要按到底，那咱就耗着，看你能不能按到底";
                }
            if(FakeNum == 1901)
                {
                    BackText.text = "我告诉你一个秘密\n怎么样？";
                }
            if(FakeNum == 1902)
                {
                    BackText.text = "你答应我别按了\n好吧？";
                }
            if(FakeNum == 1903)
                {
                    BackText.text = "这个秘密就是。。。";
                }
            if(FakeNum == 1904)
                {
                    BackText.text = "其实游戏里7个结局是假的！！！";
                }
            if(FakeNum == 1905)
                {
                    BackText.text = "游戏真正的结局其实并不在游戏中！！！";
                }
            if(FakeNum == 1906)
                {
                    BackText.text = "真正的秘密";
                }
            if(FakeNum == 1907)
                {
                    BackText.text = "我只能这么告诉你";
                }
            if(FakeNum == 1908)
                {
                    BackText.text = "秘密就在这一切的开始";
                }
            if(FakeNum == 1909)
                {
                    BackText.text = "我只能说到这里了";
                }
            if(FakeNum == 1910)
                {
                    BackText.text = "如果你要是不听我的，你可以继续按";
                }
            if(FakeNum == 1911)
                {
                    BackText.text = "随便你";
                }
            if(FakeNum == 1912)
                {
                    BackText.text = "还有！！！，那个文字剧情是可以跳过的呀";
                }
            if(FakeNum == 1913)
                {
                    BackText.text = "点击剧情文字就可以跳过了";
                }
            if(FakeNum == 1914)
                {
                    BackText.text = "为啥这么多人都不知道";
                }
            if(FakeNum == 1915)
                {
                    BackText.text = "好了，就说到这里";
                }
            if(FakeNum == 1916)
                {
                    BackText.text = "你要是想点，你就继续点吧";
                }
            if(FakeNum == 1917)
                {
                    BackText.text = "继续！！，按啊~，累不累，啊~~！";
                }
            if(FakeNum == 1918)
                {
                    BackText.text = "兄弟别安了，你再按也无法真正逃离厕锁的";
                }
            if(FakeNum == 1919)
                {
                    BackText.text = "有耐心，可以可以，你将来能有大作为";
                }
            if(FakeNum == 2000)
                {
                    BackText.text = "你难道不觉得好奇，这个游戏为啥有100多MB";
                }
            if(FakeNum == 2001)
                {
                    BackText.text = "我跟你说，你这样按下去，也没用";
                }
            if(FakeNum == 2002)
                {
                    BackText.text = "你以为按到底就是隐藏结局？";
                }
            if(FakeNum == 2003)
                {
                    BackText.text = "或者按到底就是什么彩蛋？";
                }
            if(FakeNum == 2004)
                {
                    BackText.text = "天真";
                }
            if(FakeNum == 2006)
                {
                    BackText.text = "都和你说了，真正的秘密，就在一切的开始";
                    UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 2007)
                {
                    BackText.text = "哎~~~";
                    UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 2008)
                {
                    BackText.text = "你要按就继续按吧";
                    UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 2009)
                {
                    BackText.text = "我也不拦着你";
                }
            if(FakeNum == 2010)
                {
                    BackText.text = "我不想再和你耗下去了";
                }
            if(FakeNum == 2011)
                {
                    BackText.text = "我TM直接和你说了\n主菜单\n有问题！！！！\n行不行？？？";
                    UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 2012)
                {
                    BackText.text = "主菜单n有问题！！！！\n有问题！！！？";
                    UnityEngine.Handheld.Vibrate();
                }
            if(FakeNum == 2013)
                {
                    BackText.text = "。。。。好吧看来你是不听我的";
                }
            if(FakeNum == 2014)
                {
                    BackText.text = "嘿！！！";
                }
            if(FakeNum == 2015)
                {
                    BackText.text = "别按了！！我生气了";
                }
            if(FakeNum == 2016)
                {
                    BackText.text = "我真的生气了";
                }
            if(FakeNum == 2017)
                {
                    BackText.text = "不要再按了！！！！！！";
                }
            if(FakeNum == 2018)
                {
                    BackText.text = "[系统错误]\n广告系统自动弹出";
                    AD.GetAD.ShowAd();
                }
            if(FakeNum == 2019)
                {
                    BackText.text = "你！";
                }
            if(FakeNum == 2020)
                {
                    BackText.text = "够了！！！！";
                }
            if(FakeNum == 2021)
                {
                    BackText.text = "Error";
                }
            if(FakeNum == 2022)
                {
                    BackText.text = "系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误\n系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误\n系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误\n系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误系统错误";
                }
            if(FakeNum == 2023)
                {
                    BackText.text = "别再给我按了！";
                    // Enought is switched on for FakeNum 2023 and for 2025 through 2029.
                    // SetActive(true) on an already active object changes nothing, so the repeats
                    // only update the text.
                    Enought.SetActive(true);
                }
            if(FakeNum == 2025)
                {
                    BackText.text = "别再给我按了！";
                    Enought.SetActive(true);
                }
            if(FakeNum == 2026)
                {
                    BackText.text = "别再给我按了！";
                    Enought.SetActive(true);
                }
            if(FakeNum == 2027)
                {
                    BackText.text = "别再给我按了！";
                    Enought.SetActive(true);
                }
            if(FakeNum == 2028)
                {
                    BackText.text = "系统内部已开启";
                    Enought.SetActive(true);
                }
            if(FakeNum ==2029)
                {
                    BackText.text = "qwertyuiop[]asdfghjkl;'zxcvbnm,./";
                    Enought.SetActive(true);
                }
            // FakeNum 2030 ends the sequence. Time is restored first, because OnEnable set it to 0
            // and Time.timeScale carries over into the next scene. The screen is then forced to
            // LandscapeLeft, and build index 8 starts loading asynchronously. The increment below
            // still runs, and later presses before the load finishes match no check, so they only
            // play the sound.
            if(FakeNum == 2030)
                {
                    Time.timeScale = 1;
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    SceneManager.LoadSceneAsync(8);
                }
            }
            // Incrementing after the lookup is what makes each press show the message for the
            // count before it, so the first press shows the message for 0.
            FakeNum++;
    }
    public void BackMainMenu()
    {
        // Time.timeScale is global and survives scene loads, so it is set back to 1 here.
        // Otherwise scene 0 would start frozen at the 0 that OnEnable set.
        Time.timeScale = 1;
        SceneManager.LoadSceneAsync(0);
    }
}
