/*
 * Backs a store button: OnClick forwards the product id to the billing plugin, and OnPostInit only
 * records the main menu.
 */
using TelriFen;
using TelriFen.Client;


using UnityEngine;
using TelriFen.Server;

namespace TelriFen.Client
{
  public class StoreX : GameComponentX
  {
    public StoreDef Def { get; private set; }

    public StoreScript Script;
    public MainMenuX MainMenu;

    public StoreX (StoreScript script)
    {
      Def = script.StoreDef;
    }

    public void OnEnable (StoreScript script)
    {

      // Script is set only here, and only while Def is still null, which stays true after
      // construction only if the script's StoreDef was null.
      if (Def == null) {
        Def = script.StoreDef;
        Script = script;

      }
    }

    public override void OnInitEnd ()
    {
      base.OnInitEnd ();
    }

    public void OnPostInit (UIPanel parent, MainMenuX mainmenu)
    {

      MainMenu = mainmenu;
    }

    #region OnClick
    /// <summary>
    /// Asks the billing service for the pack; laddoos come only from its answer
    /// (AndroidPurchases.UpdatePurchase).
    /// </summary>
    public void OnClick (string productId)
    {
      AndroidPurchases.PurchaseItem (productId);
    }        
    #endregion
  }
}
