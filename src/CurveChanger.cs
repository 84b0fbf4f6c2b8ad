/*
 * Pushes the manager's curvature values into every shared material used by this object's renderers
 * and their children. The materials are collected one frame after Awake or after each enable, and
 * _Curvature is resent every frame while the manager reports a ramp in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CurveChanger : MonoBehaviour {

    public CurveChangerManager curveChangeManager;

    private List<Material> materials = new List<Material>();
    public float curvature = -0.0025f;
    public bool checkAfterEachEnable = true;

    void Awake() {
        GameObject ob = GameObject.Find("_CurveChangeManager");
        if(ob != null) {
            curveChangeManager = ob.GetComponent<CurveChangerManager>();
        }

        // When false, the material list is built only once here, not on every OnEnable.
        if(!checkAfterEachEnable) {
            StartCoroutine(ResetList());
        }
    }
    
    void OnEnable () {
        if(checkAfterEachEnable) {
            StartCoroutine(ResetList());
        }
    }
    
    IEnumerator ResetList() {
        materials.Clear();
        // Collection waits one frame, so renderers present by then are included. The Contains
        // check keeps a material used by several renderers from being listed twice.
        yield return null;
        foreach (Renderer childRenderer in gameObject.GetComponentsInChildren<Renderer>())
        {
            foreach(Material mat in childRenderer.sharedMaterials)
            {
                if(!materials.Contains(mat))
                {
                    materials.Add(mat);
                }
            }
        }

        foreach(Material mat in materials)
        {
            mat.SetFloat("_Curvature", curveChangeManager.Curvature);
            mat.SetFloat("_CurvatureY", curveChangeManager.CurvatureY);
        }
    }
    
    void Update () {
        if(curveChangeManager.IsUpdating)
        { 
            // Only _Curvature is refreshed here; _CurvatureY is set only in ResetList.
            foreach(Material mat in materials)
            {
                mat.SetFloat("_Curvature", curveChangeManager.Curvature);
            }
        }
    } 
}
