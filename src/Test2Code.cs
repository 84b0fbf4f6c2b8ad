using System.Runtime.CompilerServices;
using UnityEngine;

public class Test2Code : MonoBehaviour
{
    public Transform[] childs;

    public Test2Code()
    {
    }

    private void Start()
    {
        foreach (Transform transform in this.childs)
        {
            // Passes the world position in as a direction, so the logged value is that position
            // rotated by the transform's rotation.
            Debug.Log(transform.TransformDirection(transform.position).ToString());
        }
    }
}
