/*
 * Loads Android purchases at start and stops in-app billing on quit; PurchaseItem passes a product
 * ID to a static Java method through JNI.
 */
using UnityEngine;

public class Demo_IAB : MonoBehaviour {

    // Use this for initialization
	void Start () {
        AndroidPurchases.Load();
	}

    void  OnApplicationQuit()
    {
        AndroidPurchases.StopInAppBilling();
    }
    void PurchaseItem(string productID)
    {
        Debug.Log("ANDROID - PurchaseItem");
        AndroidJavaClass jc = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
        jc.CallStatic("PurchaseItem", productID);
    }
}
