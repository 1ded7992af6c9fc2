//  Stands in for the iTween animation plugin: MoveTo slides an object to "position" over "time"
//  seconds, easing out (quartic), one step a frame.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutQuart,
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.StartCoroutine(tween.CoMove((Vector3)args["position"], (float)args["time"]));
    }

    IEnumerator CoMove(Vector3 _to, float _time)
    {
        Vector3 _from = transform.position;
        for (float t = 0f; t < _time; )
        {
            yield return null;
            t += Time.deltaTime;
            float k = System.Math.Min(1f, t / _time);
            k = 1f - (1f - k) * (1f - k) * (1f - k) * (1f - k);
            transform.position = _from + (_to - _from) * k;
        }
        Destroy(this);
    }
}
