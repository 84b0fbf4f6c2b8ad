/*
 * Drives a curvature value that swings between -0.0025 and 0.0025. ChangeCurve alternates ramp-up
 * and ramp-down coroutines, holding each phase for a random minTime to maxTime seconds, while
 * other components poll Curvature and IsUpdating. Reset restarts the cycle from the minimum.
 */
using UnityEngine;
using System.Collections;

public class CurveChangerManager : MonoBehaviour {

    bool isUpdating = false;
    float curvature = 0.0025f;

    public float minTime = 5.0f;
    public float maxTime = 7.0f;
    float minCurve = -0.0025f;
    float maxCurve = 0.0025f;

    public float speed = 1.0f;
    public float curvatureY = 0.0025f;
    
    public float Curvature {
        get { return curvature; }
    }

    public float CurvatureY {
        get { return curvatureY; }
    }

    public bool IsUpdating {
        get { return isUpdating; }
    }

    void Awake() {
        Reset();
    }

    public void Reset() {
        curvature = minCurve;
        isUpdating = false;
        // Stops the previous ChangeCurve and any running ramp, so only one cycle drives curvature.
        StopAllCoroutines();
        StartCoroutine(ChangeCurve());
    }

    IEnumerator ChangeCurve() {

        while(true) {
            // Stopping by name works because the ramps are also started by name.
            StopCoroutine("DecCurve");
            StartCoroutine("IncCurve");
            yield return new WaitForSeconds(Random.Range(minTime, maxTime));
            StopCoroutine("IncCurve");
            StartCoroutine("DecCurve");
            yield return new WaitForSeconds(Random.Range(minTime, maxTime));
            yield return null;
        }

    }

    IEnumerator DecCurve() {
        while(true) {
            isUpdating = true;
            // The step is speed*0.0025 per second: at speed 1 and deltaTime 0.02 each frame moves
            // 0.00005, so the 0.005 span takes 100 frames, or 2 seconds, which is shorter than
            // minTime.
            curvature -= speed * Time.deltaTime * 0.0025f;
            if(curvature <= minCurve) {
                curvature = minCurve;
                isUpdating = false;
                break;
            }
            yield return null;
        }
    }

    IEnumerator IncCurve() {
        while(true) {
            isUpdating = true;
            curvature += speed * Time.deltaTime * 0.0025f;
            if(curvature >= maxCurve) {
                curvature = maxCurve;
                isUpdating = false;
                break;
            }
            yield return null;
        }
    }
}
