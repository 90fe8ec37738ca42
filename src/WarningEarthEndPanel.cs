/*
 * Fills in the end screen whenever it is enabled. It hides each object in DisObj, then shows the
 * hidden-ending text if WarningEarthCtrl.Earth.ISWIN is set, or else a random DieInfoText line
 * with a failure label and the survival time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WarningEarthEndPanel : MonoBehaviour
{
    public GameObject[] DisObj;
    public Text DieInfo;
    public string[] DieInfoText;
    private void OnEnable()
    {
        foreach (var item in DisObj)
        {
            item.SetActive(false);
        }
        if (WarningEarthCtrl.Earth.ISWIN)
        {
            DieInfo.text = "恭喜你达成隐藏结局[10]";
            return;
        }
        DieInfo.text = DieInfoText[Random.Range(0,DieInfoText.Length)] + "\n[游戏失败]\n存活时间:" + WarningEarthCtrl.Earth.LifeTime;
    }
    public void Restart()
    {
        // Restores the time scale and clears LifeTime before reloading scene 7.
        Time.timeScale = 1;
        WarningEarthCtrl.Earth.LifeTime = 0;
        SceneManager.LoadSceneAsync(7);
	}
    public void BackToMain()
    {
        
        SceneManager.LoadSceneAsync(0);
    }
    private void Awake()
    {
        gameObject.SetActive(true);
    }
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}
