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
        foreach (Transform child in this.childs)
        {
            // Passes the world position in as a direction, so the logged value is that position
            // rotated by the child's rotation.
            Debug.Log(child.TransformDirection(child.position).ToString());
        }
    }
}
