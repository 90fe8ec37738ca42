/*
 * Counts player collisions with this wall and answers each one with a sharper line written into
 * Meta1Manager's MetaText, calling Metaing on every hit. EnterNum picks the line, and the
 * fourteenth hit (EnterNum 13) moves the main camera under the object named Box, ends the first
 * meta sequence and starts OutWallMeta. OutWallMeta steps through this component's MetaText and
 * then loads scene 3. Hits after that still call Metaing but change no text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WallMeta : MonoBehaviour
{
    private int EnterNum =0;
    public string[] MetaText;


    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    private IEnumerator OutWallMeta()
    {
        // The wait comes before each line, so three entries appear at 2, 4 and 6 s and the scene
        // loads at 8 s; an empty array loads after 2 s.
        for (int i = 0; i < MetaText.Length; i++)
        {
            yield return new WaitForSeconds(2f);
            Meta1Manager.Get1Manager.MetaText.text = MetaText[i];
        }
        yield return new WaitForSeconds(2f);
        SceneManager.LoadSceneAsync(3);
    }

    void ChangeMetaText(string TextInfo)
    {
        Meta1Manager.Get1Manager.MetaText.text = TextInfo;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            Meta1Manager.Get1Manager.Metaing();
            switch (EnterNum)
            {
                case 0:
                    ChangeMetaText("哎~哎~哎~");
                    break;
                case 1:
                    ChangeMetaText("你走偏了！！");
                    break;
                case 2:
                    ChangeMetaText("去场地中间玩");
                    break;
                case 3:
                    ChangeMetaText("你要干啥？");
                    break;
                case 4:
                    ChangeMetaText("去场地中间！！");
                    break;
                case 5:
                    ChangeMetaText("别来这里撞墙了！！");
                    break;
                case 6:
                    ChangeMetaText("听到没有！！");
                    break;
                case 7:
                    ChangeMetaText("能不能听一句我的话");
                    break;
                case 8:
                    ChangeMetaText("我说的话，你总是不听");
                    break;
                case 9:
                    ChangeMetaText("你是真的不喜欢这个游戏嘛？");
                    break;
                case 10:
                    ChangeMetaText("这么想逃离？");
                    break;
                case 11:
                    ChangeMetaText("你真的那么不喜欢玩我的游戏？");
                    break;
                case 12:
                    ChangeMetaText("哎~你就非得要看看这个墙外面是什么嘛？");
                    break;
                case 13:
                    ChangeMetaText("好，我让你看");
                    // Parenting first makes the camera follow Box, and the position keeps the
                    // camera's own z so the view depth does not change.
                    GameObject.Find("Main Camera").transform.parent = GameObject.Find("Box").transform;
                    GameObject.Find("Main Camera").transform.position = new Vector3(GameObject.Find("Box").transform.position.x, GameObject.Find("Box").transform.position.y, GameObject.Find("Main Camera").transform.position.z);
                    Meta1Manager.Get1Manager.EndMeta1();
                    StartCoroutine(OutWallMeta());
                    break;
                default:
                    break;
            }
            // Incremented after the switch, so the first hit uses case 0.
            EnterNum++;
        }

    }
}
