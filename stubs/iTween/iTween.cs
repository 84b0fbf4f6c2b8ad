// Stand-in for the iTween animation library: its shakes are visual only, so nothing is moved or kept.
using UnityEngine;

public class iTween
{
    /// <summary>
    /// Would shake the object's position by up to amount for time seconds and put it back; here
    /// the object stays where it is.
    /// </summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
    }
}
