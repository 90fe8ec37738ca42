using UnityEngine;
using UnityEngine.UI;

public class WarningEarthCtrl : MonoBehaviour
{
    //移动速度
    public float MoveSpeed;

    public static WarningEarthCtrl Earth;
    //方向
    public bool ISBack;
    //存活
    bool ISAlive=true;

    public Slider HealthBar;
    private float Health;


    //存活时间文本前缀
    private const string LifeTimePrefix = "存活时间:";
    public Text LifeTimeText;

    //结束界面
    public GameObject EndPanle;
    public GameObject TargetOBJ;
    public bool ISWIN;

    //存活时间
    public float LifeTime;
    private void Awake()
    {
        // Earth is set in Awake so the end panel can read this instance when it is enabled.
        Earth = this;
        Health = HealthBar.maxValue;
    }
    // Start is called before the first frame update
    private void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Invoke("DEStARGET",1.5f);
    }
    // Update is called once per frame
    private void Update()
    {
        if (ISAlive)
        {
            // LifeTime is the time since this scene loaded, rounded to 2 places, for example
            // 12.3456 becomes 12.35. It stops updating once ISAlive is false.
            LifeTime = (float)System.Math.Round(Time.timeSinceLevelLoad, 2);
        }
        LifeTimeText.text = LifeTimePrefix + LifeTime;
        // Surviving past 300 s, or ISWIN already being set, ends the run as a win with plot end
        // 10.
        if (LifeTime>300 || ISWIN==true)
        {
            ISAlive = false;
            // ISWIN is set before the end panel shows, since its OnEnable reads it.
            ISWIN = true;
            EndPanle.SetActive(true);
            InfoManager.GetInfo.AddPlotEnd(10);
        }
    }
    public void DEStARGET()
    {
        TargetOBJ.SetActive(false);
    }
    public void LessHearth()
    {
        // Each hit removes a random 1 to 6. With a maxValue of 100, about 29 hits at the 3.5
        // average empty the bar.
        Health -= Random.Range(1f, 6f);
        HealthBar.value = Health;
        if (Health <= 0.0f)
        {
            ISAlive = false;
            // Dying after 300 s still counts as the win ending.
            if (LifeTime>300)
            {
                InfoManager.GetInfo.AddPlotEnd(10);
                ISWIN = true;
            }
            EndPanle.SetActive(true);
        }
        
       
    }

    private void FixedUpdate()
    {
        float InputY = ETCInput.GetAxis("Vertical");
        float InputX = ETCInput.GetAxis("Horizontal");
        // With ISBack the horizontal axis is used as read. Otherwise it is negated, which flips
        // left and right. Vertical input maps to y and horizontal to z.
        if (ISBack)
        {
            InputX = ETCInput.GetAxis("Horizontal");
        }
        else
        {
            InputX = -InputX;
        }
       
        transform.Translate(new Vector3(0f, InputY, InputX) * Time.fixedDeltaTime * MoveSpeed);
    }

    public void Limit()
    {
        // Beyond ±500 on z or y, each call nudges back 10 × fixedDeltaTime, which is 0.2 units at
        // a 0.02 s step.
        if (transform.position.z < -500)
        {
            transform.Translate(Vector3.forward * Time.fixedDeltaTime * 10);
        }
        if (transform.position.z > 500)
        {
            transform.Translate(-Vector3.forward * Time.fixedDeltaTime * 10);
        }
        if (transform.position.y > 500)
        {
            transform.Translate(-Vector3.up * Time.fixedDeltaTime * 10);
        }
        if (transform.position.y < -500)
        {
            transform.Translate(Vector3.up * Time.fixedDeltaTime * 10);
        }
    }
    
}
