/*
 * Shows one of two reload panel variants at random and runs a three-second loading wait.
 * ReloadtimeTrue picks the variant, shows the loading object, hides the play object and raises the
 * static flag. Update sees the flag on a later frame, clears it and starts the coroutine. After
 * three seconds the coroutine calls ReloadtimeFalse, which hides loading and shows play again. All
 * the panels are static objects on GameScreenX.
 */
using UnityEngine;
using System.Collections;

public class Reload : MonoBehaviour {
    public static bool reloadtimer;
    public GameObject Quitplanel;
    /// <summary>
    /// Points at whichever instance ran Start most recently.
    /// </summary>
    public static Reload ref_reload = null;

    void Start()
    {
        ref_reload = this;
    }

    public void RanodomAdds()
    {
        // The integer upper bound is exclusive, so num is 0 or 1.
        int num = Random.Range(0, 2);
        Debug.Log("RanodomAdds...." + num);
        if (num==1)
        {
            TelriFen.Client.GameScreenX.reloadDiwalli.SetActive(false);
            TelriFen.Client.GameScreenX.reloadBangBang.SetActive(true);
        }
        else
        {
            TelriFen.Client.GameScreenX.reloadBangBang.SetActive(false);
            TelriFen.Client.GameScreenX.reloadDiwalli.SetActive(true);
            
        }
    }

    void Update()
    {
        if (reloadtimer)
        {
            // Runs once for each ReloadtimeTrue: the flag is cleared here, so one wait runs.
            reloadtimer = false;
            StartCoroutine(ReloadTimerCheck());

        }

    }
    IEnumerator ReloadTimerCheck()
    {

        yield return new WaitForSeconds(3.0f);
            ReloadtimeFalse();
    }
    public void ReloadtimeFalse()
    {
        reloadtimer = false;
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            TelriFen.Client.GameScreenX.reloadPanel.SetActive(false);
        }
        
        TelriFen.Client.GameScreenX.loading.SetActive(false);
        TelriFen.Client.GameScreenX.reloadPlay.SetActive(true);
    }

    public void ReloadtimeTrue()
    {
        RanodomAdds();
        // This acts only when Escape was released in the same frame as the call.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            TelriFen.Client.GameScreenX.reloadPanel.SetActive(false);
            Quitplanel.SetActive(true);
        }
        reloadtimer = true;
        TelriFen.Client.GameScreenX.loading.SetActive(true);
        TelriFen.Client.GameScreenX.reloadPlay.SetActive(false);
    }
}
