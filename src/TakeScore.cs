/*
 * Runs a score dialog. Clicking this object opens TakeScorePanel, TestScore parses the input field
 * into MetaScore, and MakeSureScore answers with a line chosen by score range. Scores under 60 are
 * refused and counted in LessNum, and the fifth refusal starts UpdateMetaInfo, which hides the
 * score controls and plays through MetaText with audio cues. Opening the panel stops the object
 * named Music and closing it restarts it. Once InfoManager reports ISReallToilet, any toggle
 * destroys the object named TakeScore.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TakeScore : MonoBehaviour,IPointerClickHandler
{
    public GameObject TakeScorePanel;
    public Text MetaInfo;
    public InputField ScoreInputField;
    public AudioSource MetaAudio;
    public AudioClip[] MetaClip;
    private int MetaScore;
    public string[] MetaText;
    public string[] ScoreText;
    public string[] BestScoreText;
    private int LessNum=0;
    public void OnPointerClick(PointerEventData eventData)
    {
        PanelONOFF(true);
    }
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    public  void TestScore(string Score)
    {
        // Empty or non-numeric input returns early, so MetaScore keeps its previous value.
        if (Score==null||Score==""||!int.TryParse(Score, out int Num))
            return;
        MetaScore = Num;
        // Only the displayed text is capped at 100; MetaScore still gets the parsed number in this
        // call.
        if (Num>100)
            ScoreInputField.text = 100.ToString();
    }
    /// <summary>
    /// 更新元说的话
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdateMetaInfo()
    {
        // GameObject.Find only returns active objects, so Score and Determine must still be active
        // when this coroutine starts.
        GameObject.Find("Score").SetActive(false);
        GameObject.Find("Determine").SetActive(false);
        foreach (var item in MetaText)
        {
            MetaInfo.text = item;
            // Lines are matched by exact text. The first cue plays MetaClip[0], and the second
            // plays MetaClip[1] and calls CreateReallToilet, so MetaClip needs at least two clips.
            if (item=="咳咳")
            {
                PlayMetaAudio(MetaClip[0]);
            }
            if (item=="好啦，你可以去开始我的新游戏了")
            {
                PlayMetaAudio(MetaClip[1]);
                InfoManager.GetInfo.CreateReallToilet();
            }
            // Each line stays for 2.5 s, so with four entries the sequence runs about 10 s.
            yield return new WaitForSeconds(2.5f);
        }
        yield return null;
    }
    public void PlayMetaAudio(AudioClip audioClip)
    {
        if (MetaAudio.isPlaying)
        {
            MetaAudio.Stop();
        }
        MetaAudio.clip = audioClip;
        MetaAudio.Play();
    }
    public void MakeSureScore() 
    {
        if (MetaScore <60)
        {
            // LessNum is never reset, so after the fifth refusal later low scores fall to default
            // and leave the text unchanged, while the field is still cleared.
            LessNum++;
            switch (LessNum)
            {
                case 1:
                    MetaInfo.text = "什么？？就" + MetaScore + "分\n这么低？\n我再给你一次机会好好想想";
                    break;
                case 2:
                    MetaInfo.text = "。。。。。\n你是故意的嘛\n我再给你一次机会好好想想";
                    break;
                case 3:
                    MetaInfo.text = "难道这个游戏就这么糟糕吗？\n你再好好想想";
                    break;
                case 4:
                    MetaInfo.text = "我最后给你一次机会\n你好好想想！！！";
                    break;
                case 5:
                    StartCoroutine(UpdateMetaInfo());
                    break;
                default:
                    break;
            }
            ScoreInputField.text = null;
            return;
        }
        // Scores from 60 to 84 get a random mid-range reply. Anything that reaches the lines
        // below, including 85 to 99, gets a best-score reply.
        if (MetaScore >=60 && MetaScore<85 )
        {
           MetaInfo.text= ScoreText[Random.Range(0,ScoreText.Length)];
            return;
        }
        MetaInfo.text = BestScoreText[Random.Range(0, BestScoreText.Length)];
        if (MetaScore==100)
        {
            MetaInfo.text = "哈哈哈100分\n你不妨也去TapTap上给我评个满分吧！！";
            Application.OpenURL("https://www.taptap.com/app/APP_ID");

        }
    }
    public void PanelONOFF(bool ISTRUE)
    {
        TakeScorePanel.SetActive(ISTRUE);
        MusicTrigger(!ISTRUE);
        ScoreInputField.text = null;
        if (InfoManager.GetInfo.ISReallToilet)
        {
            Destroy(GameObject.Find("TakeScore"));
        }
    }
    public void MusicTrigger(bool ISPlay)
    {
        if (ISPlay)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().Play();
            return;
        }
        GameObject.Find("Music").GetComponent<AudioSource>().Stop();
    }
    // Update is called once per frame
    private void Update()
    {
        
    }
}
