using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// What the main menu's tabs need beyond the objects built in SceneObjects.cs: the runners'
    /// names on their blank 3-D models, the billing product of each store pack, the option
    /// sliders' receivers and the completed achievements' icon.
    /// </summary>
    public static partial class Scene
    {
        static void BuildMenuTabs()
        {
            Label("Name", characterScript.chotaChar, "Bheem");
            Label("Name", characterScript.kaliChar, "Kalia");
            Label("Name", characterScript.rajuChar, "Raju");

            var products = new Dictionary<string, string>
            {
                { "BtnLaddooJar", "laddoojar" },
                { "BtnLaddooBasket", "laddoobasket" },
                { "BtnLaddooBucket", "laddoobucket" },
            };
            foreach (StoreScript pack in storePanel.GetComponentsInChildren<StoreScript>(true))
                pack.ProductId = products[pack.name];

            // NGUI's slider tells its receiver's OptionsScript.OnSliderChange of a new value.
            foreach (UISlider slider in optionsPanel.GetComponentsInChildren<UISlider>(true))
                slider.eventReceiver = slider.gameObject;

            AchievementsScript achievements = achievementsPanel.GetComponentsInChildren<AchievementsScript>(true)[0];
            achievements.AchievementsDef.prefabAchievement.transform.Find("Icon").GetComponent<UISprite>().spriteName = "AchievementIcon";
        }
    }
}
