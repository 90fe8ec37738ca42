/*
 * After a switch, only the chosen Cinemachine virtual camera in Cameras is active. Switches happen
 * on request or on a random timer that every switch reschedules. The class can also run a
 * zoom-in/zoom-out effect that slows time and then restores it. Awake publishes the instance in
 * CMManager. Choosing any camera at index 8 or above sets WarningEarthCtrl.Earth.ISBack to true,
 * and any lower index sets it false.
 */
using UnityEngine;
using Cinemachine;

public class CMCameraManager : MonoBehaviour
{
    public CinemachineVirtualCamera[] Cameras;
    public static CMCameraManager CMManager;
    [HideInInspector]
    public CinemachineVirtualCamera NowCamera;
    private void Awake()
    {
        CMManager = this;
    }
    void Start()
    {
        // NowCamera is recorded as camera 0 without changing which cameras are active. The int
        // Random.Range excludes its upper bound, so the first automatic switch comes after 5 to 9
        // seconds.
        NowCamera = Cameras[0];
        Invoke("AutoChangeCamera", Random.Range(5,10));
    }
    public void ChangeCamera(int CameraNum)
    {
        // Only the pending switch is cancelled, so a zoom in progress goes on with the new camera.
        CancelInvoke("AutoChangeCamera");
        if(CameraNum >=8)
        {
            WarningEarthCtrl.Earth.ISBack = true;
        }
        else
        {
            WarningEarthCtrl.Earth.ISBack = false;
        }
        for(int i = 0; i < Cameras.Length; i++)
        {
            if(i == CameraNum)
            {
                Cameras[CameraNum].gameObject.SetActive(true);
                NowCamera = Cameras[CameraNum];
            }
            else
            {
                Cameras[i].gameObject.SetActive(false);
            }
        }
        // With nested int Random.Range calls, the lower bound comes out as 5 to 13 and the upper
        // bound as 15 to 24, so the next switch comes 5 to 23 seconds later. For example, bounds
        // of 7 and 20 give a delay of 7 to 19.
        Invoke("AutoChangeCamera", Random.Range(Random.Range(5, Random.Range(10, 15)), Random.Range(Random.Range(15, 20), 25)));
    }
    public void AutoChangeCamera()
    {
        int num = Random.Range(0, Cameras.Length);
        if (num >= 8)
        {
            WarningEarthCtrl.Earth.ISBack = true;
        }
        else
        {
            WarningEarthCtrl.Earth.ISBack = false;
        }
        for (int i = 0; i < Cameras.Length; i++)
        {
            if (i == num)
            {
                Cameras[num].gameObject.SetActive(true);
                NowCamera = Cameras[num];
                // Unlike ChangeCamera, an automatic switch resets the new camera's field of view
                // to 60.
                NowCamera.m_Lens.FieldOfView = 60;
            }
            else
            {
                Cameras[i].gameObject.SetActive(false);
            }
        }
        CancelInvoke("AutoChangeCamera");
        Invoke("AutoChangeCamera", Random.Range(Random.Range(5, Random.Range(10, 15)), Random.Range(Random.Range(15, 20), 25)));
    }
    public void AutoFieldView()
    {
        // Each 0.02 s tick of scaled time shrinks the field of view by fixedDeltaTime times
        // itself, about 2% per tick with a fixedDeltaTime of 0.02, so going from 60 down to 30 or
        // below takes 35 ticks. Each tick also lowers timeScale by 0.1 while it is above 0.4,
        // which stretches the ticks in real time.
        InvokeRepeating("LessFieldView", 0.02f, 0.02f);
    }
    void LessFieldView()
    {
        if(NowCamera.m_Lens.FieldOfView > 30)
        {
            NowCamera.m_Lens.FieldOfView -= NowCamera.m_Lens.FieldOfView  * Time.fixedDeltaTime;
            if(Time.timeScale > 0.4f)
            {
                Time.timeScale -= 0.1f;
            }
        }
        else
        {
            CancelInvoke("LessFieldView");
            // The zoom then reverses, growing by the same factor every 0.01 s and raising
            // timeScale in 0.1 steps, clamped at 1.
            InvokeRepeating("AddFieldView", 0.01f, 0.01f);       
        }
    }
    void AddFieldView()
    {
        if(NowCamera.m_Lens.FieldOfView < 60)
        {
            NowCamera.m_Lens.FieldOfView += NowCamera.m_Lens.FieldOfView * Time.fixedDeltaTime;
            if(Time.timeScale < 1)
            {
                Time.timeScale += 0.1f;
                if(Time.timeScale > 1)
                {
                    Time.timeScale = 1;
                }
            }
        }
        else
        {
            // The last step can overshoot 60 slightly. Reaching 60 forces timeScale back to
            // exactly 1 and stops the repeat.
            if(Time.timeScale != 1)
            {
                Time.timeScale = 1;
            }
            CancelInvoke("AddFieldView");
        }
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
