/*
 * Confirmation popup for a real-money product. Set fills in the icon, the currency icon and the
 * quantity; OK asks Muneris to buy the product by name, and cancel or Escape hides the popup and
 * moves it back to where it stood when enabled.
 */
using UnityEngine;

public class ConfirmInAppPurchaseViewController : UIViewController {
	
	public GameObject okButton;
	public GameObject cancelButton;
	public Renderer icon;
	public Renderer currencyIcon;
	public TextMesh itemQty;
	
	public InAppManager.Product currentProduct = null;
	
	public Vector3 startPos = Vector3.zero;
	
	public Texture2D candyIcon;
	public Texture2D bottlecapIcon;
	
	public override void Update(){
		base.Update();
		if(Input.GetKeyUp(KeyCode.Escape)){
			Cancel();
		}
	}
	
	public override void OnTouchEnded(UITouch touch)
	{
		GameObject obj = raycastTouch(touch.position);
		
		if(obj == null){
			return;
		}
		
		if(obj == okButton){
			
			Muneris.RequestPurchase(currentProduct.name);
			// The popup hides 0.2 seconds after the request. Set must have filled currentProduct
			// before OK is pressed.
			Invoke("Cancel", 0.20f);
			
		}else if(obj == cancelButton){
			Cancel();
		}
	}
	
	private void Cancel()
	{
		transform.position = startPos;
		gameObject.SetActiveRecursively(false);
	}
	
	private void OnEnable(){
		startPos = transform.position;
	}
	
	
	public void Enable()
	{
		startPos = transform.position;
		gameObject.SetActiveRecursively(true);
	}
	
	public void Set(InAppManager.Product product, Texture2D icon)
	{
		currentProduct = product;
		this.icon.material.mainTexture = icon;
		currencyIcon.material.mainTexture = product.productType == InAppManager.Product.ProductType.CANDIES ? candyIcon : bottlecapIcon;
		itemQty.text = "x "+product.quantity.ToString();
	}
}
