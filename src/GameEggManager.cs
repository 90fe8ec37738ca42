/*
 * Plays an easter-egg video while the object is active. Enabling freezes game time, pauses the
 * music and typing sound, and loads a clip named by LogicManager's EggCode. Disabling restores all
 * of them.
 */
using UnityEngine.Video;
using UnityEngine;
using System.Collections;

//游戏彩蛋视频播放管理类
public class GameEggManager : MonoBehaviour
{
    public AudioSource Music;
    
    public AudioSource TypeFx;

    public GameObject ImageVideo;


    //视频轨道资源
    private VideoClip NowVideo;

    public VideoPlayer video;

    private void OnEnable()
    {
        Time.timeScale = 0;
        ImageVideo.SetActive(false);
        TypeFx.Pause();
        // Pause is repeated until isPlaying turns false, before the video starts.
        if (TypeFx.isPlaying)
        {
            while (TypeFx.isPlaying)
            {
                TypeFx.Pause();
                if (!TypeFx.isPlaying)
                {
                    break;
                }
            }
        }
        Music.Pause();
        NowVideo = Resources.Load<VideoClip>("GameEgg/" + LogicManager.LogicManagerIns.EggCode);
        video.clip = NowVideo;
        video.Play();

        // The video image stays hidden until the coroutine sees the player report a frame past 0.
        StartCoroutine(WaitVideoLoad());
    }


    IEnumerator WaitVideoLoad()
    {
        while (video.frame == 0)
        {
            yield return 0;
        }
        ImageVideo.SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnDisable()
    {
        TypeFx.enabled = true;
        video.clip = null;
        Music.UnPause();
        // The typing sound restarts only if LogicManager does not report typing as finished.
        if (!LogicManager.LogicManagerIns.IsTypeDown)
        {
            TypeFx.Play();
            TypeFx.UnPause();
        }
        Time.timeScale = 1;
    }

    private void Update()
    {
        //结束窗口
        // frameCount stays 0 until the player has prepared the clip.
        if (video.frameCount > 0 && video.frame >= (long)video.frameCount - 2)
        {
            // Closes two frames before the end, for example at frame 298 of a 300-frame clip.
            // Deactivating runs OnDisable, which restores time and sound.
            gameObject.SetActive(false);
        }
    }
}
