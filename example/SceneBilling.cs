using System.Reflection;
using UnityEngine;

namespace Example
{
    public static partial class Scene
    {
        // The store packs' purchase: each pack button sends PurchaseItem with its product id to
        // the billing object's Demo_IAB, beside StoreScript, which shows the balance.
        static void BuildBilling()
        {
            Demo_IAB billing = roots.Find(r => r.name == "InAppBilling").GetComponent<Demo_IAB>();
            string[] packs = { "BtnLaddooJar", "laddoojar", "BtnLaddooBasket", "laddoobasket", "BtnLaddooBucket", "laddoobucket" };
            for (int i = 0; i < packs.Length; i += 2)
            {
                string product = packs[i + 1];
                Add<PurchaseMessage>(storePanel.transform.Find(packs[i]).gameObject, m => { m.target = billing; m.productId = product; });
            }
        }
    }

    /// <summary>
    /// The host's stand-in for a purchase button's message: a click calls the target script's
    /// PurchaseItem with the product id, as Unity's SendMessage does.
    /// </summary>
    public class PurchaseMessage : MonoBehaviour
    {
        public MonoBehaviour target;
        public string productId;

        void OnClick()
        {
            MethodInfo method = target.GetType().GetMethod("PurchaseItem", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
            method.Invoke(target, new object[] { productId });
        }
    }
}
