/*
 * Keeps the game's Google Play in-app purchase records and reaches a Java billing plugin through
 * Unity's AndroidJavaClass. A lazily created singleton holds the purchase list. Load reads that
 * list from an XML file in persistent data, and if the read fails it restores transactions from
 * the store and writes a fresh file. UpdatePurchase turns a purchased result into laddoo totals
 * and saves the profile. The billing calls share a static started flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System;
using TelriFen.Client;

public class AndroidPurchases : ISerializable {

	/// <summary>
	/// Load reassigns instance, so a reference kept from before Load no longer matches Instance.
	/// </summary>
	public static AndroidPurchases Instance {
		get {
			if (instance == null) {
				instance = new AndroidPurchases();
			}
			return instance;
		}
	}
	public static string[] PurchasableItems {
		get { return purchasableitems; }
	}
	/// <summary>
	/// Public get and set, plus the public parameterless constructor, let XmlSerializer write and
	/// rebuild this list.
	/// </summary>
	public List<PurchaseInfo> PurchaseInfos {
		get { return _purchaseinfos; }
		set { _purchaseinfos = value; }
	}
	public static string LogInfo {
		get { return loginfo; }
		set { loginfo = value; }
	}
	
	private static AndroidPurchases instance = null;
	
	private List<PurchaseInfo> _purchaseinfos;
	
	public AndroidPurchases() {
		_purchaseinfos = new List<PurchaseInfo> ();
	}
	
	private static string publickey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	
	private static string[] purchasableitems = new string[] {
		"laddoojar",
		"laddoobasket",
		"laddoobucket",
		"android.test.purchased"
	};
	
	private static string purchasefilename = "AndroidPurchases.PUR";
	
	private static bool started = false;

	private static string loginfo = "...";
	
	/// <summary>
	/// Null is ignored, and only the PURCHASED state changes anything. A known id passes a fixed
	/// amount, e.g. laddoobasket passes 50000. The test id and unknown ids pass nothing, but the
	/// profile is still written.
	/// </summary>
	public static void UpdatePurchase(PurchaseInfo purchaseInfo) {
		if (purchaseInfo == null) {
			return;
		}
		
		Debug.Log ("OrderID:"+purchaseInfo.orderId+" productId:"+ purchaseInfo.productId+" purchaseState:" + purchaseInfo.purchaseState);
		
		// update the game according to purchase info
		if (purchaseInfo.purchaseState == "PURCHASED") {
			switch(purchaseInfo.productId) {
			case "laddoojar":
				MainGameX.Instance.SetTotalLaddoosOverall(10000, true);
				break;
			case "laddoobasket":
				MainGameX.Instance.SetTotalLaddoosOverall(50000, true);
				break;
			case "laddoobucket":
				MainGameX.Instance.SetTotalLaddoosOverall(250000, true);
				break;
			case "android.test.purchased":
				break;
			}
			
			MainGameX.Instance.ProfileInfo.WriteProfileInfo();
		}
		
	}
	
	public static bool HasPurchased(){
		return Instance.PurchaseInfos.Count != 0;
	}
	
	public static bool HasPurchased(string productid){
		foreach(PurchaseInfo purchaseinfos in Instance.PurchaseInfos){
			if(purchaseinfos.productId == productid)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// A missing or unreadable file gives null. Save's call to Instance then creates and writes an
	/// empty record.
	/// </summary>
	public static void Load(){
		string filename = Application.persistentDataPath + "/"+purchasefilename;
		Debug.Log ("Loading Purchases from: "+filename);
		instance = DeSerializObject<AndroidPurchases> (filename);
		if (instance == null) {
			RestoreTransactions();
			Save();
		}
		foreach(PurchaseInfo purchaseinfos in Instance.PurchaseInfos){
			Debug.Log ("Purchased: "+purchaseinfos.productId);
		}
	}
	
	private static void Save(){
		Debug.Log ("Saving Purchases.");
		string filename = Application.persistentDataPath + "/"+purchasefilename;
		Debug.Log (filename);
		SerializeObject<AndroidPurchases> (filename, Instance);
	}
	
	/// <summary>
	/// Serializes an object.
	/// </summary>
	public static void SerializeObject<T>(string filename, T data) {
		// StreamWriter overwrites any existing file.
		XmlSerializer xs = new XmlSerializer(typeof(T));
		TextWriter writer = new StreamWriter(filename);
		xs.Serialize(writer, data);
		writer.Close();
	}
	
	/// <summary>
	/// Any exception, such as a missing file under FileMode.Open or malformed XML, yields
	/// default(T), which is null for classes.
	/// </summary>
	public static T DeSerializObject<T>(string filename) {
		try {
			using (Stream stream = new FileStream(filename, FileMode.Open)) {
	        	XmlSerializer xs = new XmlSerializer(typeof(T));
	        	T result = (T)xs.Deserialize(stream);
				stream.Close ();
				return result;
	        }
		} catch {
			return default(T);
		}
	}
	
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {}
	
	/// <summary>
	/// The Java start runs only once until StopInAppBilling clears the flag.
	/// </summary>
	public static void StartInAppBilling(){
		if (!started) {
			started = true;
			Debug.Log ("StartInAppBilling");
			AndroidJavaClass javaClass = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface"); 
		 	javaClass.CallStatic("StartInAppBilling", publickey); 
		}
	 }
	
	/// <summary>
	/// The flag is cleared before the call, so a failed stop, which is only logged, still allows a
	/// later start.
	/// </summary>
	public static void StopInAppBilling() {
		if (started) {
			started = false;
			Debug.Log ("StopInAppBilling");
			try {
				AndroidJavaClass javaClass = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface"); 
		 		javaClass.CallStatic("StopInAppBilling"); 
			}
			catch(Exception ex) {
				Debug.Log (ex.Message);
			}
		}
	}
	
	/// <summary>
	/// Billing is started first if it isn't running.
	/// </summary>
	public static void PurchaseItem(string productID) {
		StartInAppBilling();
		Debug.Log ("ANDROID - PurchaseItem");
		AndroidJavaClass javaClass = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface"); 
		javaClass.CallStatic("PurchaseItem", productID); 
	}
	
	
	public static void RestoreTransactions() {
		StartInAppBilling();
		Debug.Log ("ANDROID - RestoreTransactions");
		AndroidJavaClass javaClass = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface"); 
		javaClass.CallStatic("RestoreTransactions"); 
	}
}
