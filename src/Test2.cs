using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 跳转
/// </summary>
public class Test2 : MonoBehaviour
{
    
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider entering this trigger, not only the player, returns to scene 0 in
        // landscape.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        SceneManager.LoadSceneAsync(0);
    }
}
