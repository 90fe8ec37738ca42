// Stand-in for the iTween animation asset: a tween is a component on its target that the player
// loop updates on scaled time until the tween's time is over. A new tween of the same kind replaces
// one still running on that object.
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool shake;
    Vector3 from, to;
    float duration, elapsed;

    /// <summary>Scales the object to scale over time and ends at it.</summary>
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, false, scale, time);

    /// <summary>Shakes the object within amount for time, then puts it back where it was.</summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time) => Launch(target, true, amount, time);

    static void Launch(GameObject target, bool shake, Vector3 value, float time)
    {
        foreach (var old in target.components.ToArray())
        {
            if (old is iTween t && t.shake == shake)
            {
                if (shake)
                {
                    target.transform.position = t.from;
                }
                Destroy(t);
            }
        }
        var tween = target.AddComponent<iTween>();
        tween.shake = shake;
        tween.to = value;
        tween.duration = time;
        tween.from = shake ? target.transform.position : target.transform.localScale;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = duration <= 0 ? 1 : System.Math.Min(1, elapsed / duration);
        if (shake)
        {
            var offset = new Vector3(Random.Range(-1f, 1f) * to.x, Random.Range(-1f, 1f) * to.y, Random.Range(-1f, 1f) * to.z);
            transform.position = from + offset * (1 - k);
        }
        else
        {
            transform.localScale = from + (to - from) * k;
        }
        if (k >= 1)
        {
            Destroy(this);
        }
    }
}
