/*
 * Sets the draw depth of two groups of background sprites and shows or hides a profile panel, with
 * static wrappers for callers that hold no reference. Start stores the instance in a static field,
 * and each wrapper forwards to that instance, logging an error instead when Start has not yet run.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TestCode : MonoBehaviour
{
    public UISprite[] firstOrderMenuBGs;
    public UISprite[] secondOrderMenuBGs;
    public UISprite profilePannel;
    public int firstOrderDepth = -2;
    public int secondOrderDepth = -4;
    /// <summary>
    /// When several instances exist, the last one to run Start is the one the wrappers use.
    /// </summary>
    private static TestCode singleTonTestCode = null;

    public TestCode()
    {
    }

    private void Start()
    {
        singleTonTestCode = this;
    }

    public void ResetBGDepthWhenRingMenuOpen()
    {
        // With the default values, first-order backgrounds get depth -2 and second-order ones get
        // -4, so the second-order sprites draw behind the first-order ones.
        for (int i = 0; i < this.firstOrderMenuBGs.Length; i++)
        {
            this.firstOrderMenuBGs[i].depth = this.firstOrderDepth;
        }
        for (int j = 0; j < this.secondOrderMenuBGs.Length; j++)
        {
            this.secondOrderMenuBGs[j].depth = this.secondOrderDepth;
        }
        Debug.Log("bg's are reset to corrent depth order!");
    }

    public void ToggleProfilePannel(bool flag)
    {
        this.profilePannel.gameObject.SetActive(flag);
    }

    public static void ResetBGDepthWhenRingMenuOpenStatic()
    {
        if (singleTonTestCode != null)
        {
            singleTonTestCode.ResetBGDepthWhenRingMenuOpen();
        }
        else
        {
            Debug.LogError("The Static Reference for TestCode is not found!");
        }
    }

    public static void ToggleProfilePannelStatic(bool val)
    {
        if (singleTonTestCode != null)
        {
            singleTonTestCode.ToggleProfilePannel(val);
        }
        else
        {
            Debug.LogError("The Static Reference for TestCode is not found!");
        }
    }
}
