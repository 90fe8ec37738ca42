using UnityEngine;

/// <summary>
/// 跳转到知晓
/// </summary>
public class Test : MetaTrigger
{
    public AudioClip Sound; 
    // Start is called before the first frame update
    bool isPlay;
    public GameObject Ten;
    private void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // isPlay makes this fire once per instance. The narration, showing Ten and recording plot
        // end 11 happen only on the first player contact.
        if (collision.transform.CompareTag("Player") && !isPlay)
        {
            MetaTriggerManager.TriggerManager.TriggerMeta(Triggerindex, Sound);
            Ten.SetActive(true);
            InfoManager.GetInfo.AddPlotEnd(11);
            isPlay = true;

        }
    }
}
