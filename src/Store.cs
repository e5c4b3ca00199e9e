using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// The tyre store: asks billing for the tyre packs, lists them in a popup and buys the tapped one.
/// A completed purchase adds its tyres to the saved total and to the menu's tyre label.
/// </summary>
public class Store : MonoBehaviour
{
	public GameObject popupStore;
	public ObserverCollider[] storeColliders;
	public TextMesh[] txProducts;
	public TextMesh txMessage;
	public mainmenu objmainmenu;

	// Product ids and the tyres each one adds, by index; product buttons are named btnProduct0,
	// btnProduct1 and so on.
	private static string[] productIds = { "tyres500", "tyres1500", "tyres5000" };
	private static int[] productTyres = { 500, 1500, 5000 };
	private BillingProduct[] products;

	void Start()
	{
		foreach (ObserverCollider oc in storeColliders)
		{
			oc.TouchUp += new ObserverColliderTouchEventHandler(storeButtonsUp);
		}
	}

	public void FetchProducts()
	{
		NPBinding.Billing.RequestForBillingProducts(productIds, (BillingProduct[] _products, string _error) => {
			if (_products == null)
			{
				Debug.Log("Store products request failed. = " + _error);
				return;
			}
			products = _products;
			for (int i = 0; i < products.Length; i++)
			{
				txProducts[i].text = tyresOf(products[i]) + " TYRES";
			}
			txMessage.text = "";
			iTween.ScaleTo(popupStore, iTween.Hash("x", 1, "y", 1, "time", 1));
		});
	}

	private int tyresOf(BillingProduct product)
	{
		return productTyres[System.Array.IndexOf(productIds, product.ProductIdentifier)];
	}

	public void storeButtonsUp(ObserverTouch source)
	{
		string strBtnName = source.TouchCollider.name;
		if (strBtnName == "btnStoreBack")
		{
			iTween.ScaleTo(popupStore, iTween.Hash("x", 0, "y", 0, "time", 1));
			GameObject screen = (mainmenu.levelstatus == mainmenu.LevelStatus.carselection) ? objmainmenu.CarObject : objmainmenu.MenuObject;
			iTween.ScaleTo(screen, iTween.Hash("x", 1, "y", 1, "time", 1));
		}
		else if (strBtnName.StartsWith("btnProduct"))
		{
			BillingProduct product = products[int.Parse(strBtnName.Substring("btnProduct".Length))];
			NPBinding.Billing.BuyProduct(product, (bool _success, string _error) => {
				if (_success)
				{
					int tyres = PlayerPrefs.GetInt("totaltyres") + tyresOf(product);
					PlayerPrefs.SetInt("totaltyres", tyres);
					objmainmenu.txTotaltyres.text = tyres + "";
					txMessage.text = "PURCHASED";
				}
				else
				{
					Debug.Log("Purchase failed. = " + _error);
					txMessage.text = "PURCHASE FAILED";
				}
			});
		}
	}
}
