// Stands in for the iTween animation script: nothing is animated here. MoveTo puts the object at its end position at
// once, MoveFrom leaves it where it is (where the tween would end); the other tweens change nothing.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType { easeInOutQuad, easeInOutExpo, easeOutBounce, easeOutElastic }

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 p = target.transform.position;
        if (args.Contains("x")) p.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) p.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) p.z = Convert.ToSingle(args["z"]);
        target.transform.position = p;
    }

    public static void MoveFrom(GameObject target, Hashtable args) { }
    public static void PunchScale(GameObject target, Hashtable args) { }
    public static void ShakePosition(GameObject target, Hashtable args) { }
    public static void FadeTo(GameObject target, Hashtable args) { }
    public static void ValueTo(GameObject target, Hashtable args) { }
}
