/*
 * Places a HUD object over the target's on-screen position when enabled, then glides it to the
 * local point (25,5,0). On arrival it sets the game screen's isApplyLadooComboTex flag and
 * destroys itself. OnEnable calls Init first, because the cameras Init finds are needed for the
 * projection.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Unit HUD")]
public class unitHUD : MonoBehaviour
{
    public Transform target;
	
    private Transform mTrans;
    private UnityEngine.Camera mGameCam;
    private UnityEngine.Camera mUICam;

    public Vector3 mPos;
    private Vector3 LadooCombooPos;

    private bool mVisible = true;

    float startTime;
    float journeyLength;
    Vector3 spawnPos;

    void Init(){
        
        mTrans = transform;
        mGameCam = null;
        mGameCam = TelriFen.Client.MainGameX.Instance.MainCamera.GetComponentInChildren<UnityEngine.Camera>();
        mUICam = GameObject.Find("GameUI").transform.FindChild("Camera - GameUI").GetComponent<UnityEngine.Camera>().camera;
        LadooCombooPos = new Vector3( 25 , 5 , 0 );
        
    }

    void OnEnable()
    {
        startTime =  Time.time;
        Init();
        if (target == null)
        {
            target =  TelriFen.Client.MainGameX.Instance.GameObjectHuman.transform;
            spawnPos = target.position;
        }
        if (mGameCam == null)
        {
            mGameCam = TelriFen.Client.MainGameX.Instance.MainCamera.GetComponentInChildren<UnityEngine.Camera>();
        }

        
        // First get screen location of npc
        mPos = mGameCam.WorldToViewportPoint(target.position);
        // Viewport coordinates run from 0 to 1 inside the view, and z>0 means the point is in
        // front of the camera. A target that is off screen leaves the HUD at its previous
        // position.
        bool visible = (mPos.z > 0f) && (mPos.x > 0f) && (mPos.x < 1f) && (mPos.y > 0f) && (mPos.y < 1f);

        // If visible
        if (visible)
        {
            mPos = mUICam.ViewportToWorldPoint(mPos);

            mPos.z = 0f;
            mTrans.position = new Vector3(mPos.x, mPos.y + 0.5f, mPos.z);
        }
        journeyLength = Vector3.Distance(mTrans.localPosition, LadooCombooPos);
    }

    // Update is called once per frame
    public void Update()
    {
        float distCovered = (Time.time - startTime) * 225;
        float fracJourney = distCovered / journeyLength;
        // Lerp starts from the current position, so each frame closes a growing fraction of the
        // remaining gap. Once elapsed*225 reaches journeyLength, the fraction is at least 1 and
        // Lerp lands exactly on the point.
        mTrans.localPosition = Vector3.Lerp(mTrans.localPosition,LadooCombooPos, fracJourney);

        if (Vector3.Distance(mTrans.localPosition, LadooCombooPos) < 0.2f)
        {
            TelriFen.Client.PaneManagerX.Instance.GameScreen.isApplyLadooComboTex = true;
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
}
