using System.Linq.Expressions;
using TelriFen.Client;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using TelriFen;

/// <summary>
/// This script is for Store prefab in the group.
/// </summary>
public class StoreScript : GameComponentScriptBase
{
		public StoreDef StoreDef;
		/// <summary>
		/// The Store agent of the script in control.
		/// </summary>
		public StoreX Store;
		public UILabel lblTotalLaddoos;
		/// <summary>
		/// The billing product of this pack: one of AndroidPurchases.PurchasableItems.
		/// </summary>
		public string ProductId;
		
		public override GameComponentDef GameComponentDef { get { return StoreDef; } }
		public override GameComponentX CreateGameComponent(EntityX entity) { return Store = new StoreX(this); }
		public override GameComponentParams CreateComponentParams(EntityParams parentParams) { return CreateComponentParams<StoreParams>(parentParams); }
		public override GameComponentX GameComponent { get { return Store; } }
		
		/// <summary>
		/// After the store action the sweets total is read again, so the label shows the balance
		/// after any purchase.
		/// </summary>
		public void OnClick()
		{
			Store.OnClick(ProductId);
		var totalladdoos = MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall();
		lblTotalLaddoos.text = totalladdoos.ToString();
		}
}
