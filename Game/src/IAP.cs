/*
 * Holds the product list set in the inspector and sends purchases through a purchase backend that
 * is created on first use. Manager finds the scene IAP or, if none exists, instantiates the
 * System/IAPManager prefab from Resources. Awake marks every IAP object persistent. When debug is
 * off, Start initializes the backend with publicKey and every item's ItemId. PurchaseItem looks an
 * item up by Id and wraps the caller's callback so the backend's response reaches it as a string.
 */
using InAppPurchase;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One purchasable product as serialized in the inspector; ItemId always returns androidId.
/// </summary>
[Serializable]
public class IAPItems
{
	[SerializeField]
	private string name;
	[SerializeField]
	private string androidId;
	[SerializeField]
	private string iOSitemId;
	[SerializeField]
	private int id;
	[SerializeField]
	private int value;
	[SerializeField]
	private float price;

	public int Id
	{
		get
		{
			return id;
		}
	}
	
	public int Value
	{
		get
		{
			return value;
		}
	}

	public float Price
	{
		get
		{
			return price;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
	}
	
	public string ItemId
	{
		get
		{
			return androidId;
		}
	}

}

public class IAP : MonoBehaviour {

	[SerializeField]
	private List<IAPItems> items = new List<IAPItems>();

	private string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	private static IAP instance;

	private Action<bool, object> inAppCallback;

	private Dictionary<string, bool> itemsAffordability;

	private IapBase m_iap;
	public bool supported { get; private set;}
	public bool debug = true;

	public static IAP Manager
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<IAP>();
				// DontDestroyOnLoad on a null instance throws, and that exception is what sends
				// control to the prefab fallback in the catch.
				try{
					DontDestroyOnLoad(instance.gameObject);
				}catch{
					instance = Instantiate(Resources.Load<GameObject>("System/IAPManager")).GetComponent<IAP>();
					instance.gameObject.name = "IAPManager";
					DontDestroyOnLoad(instance.gameObject);
				}
			}

			return instance;
		}
	}

	public IapBase InAppPurchase {
		get {
			// A GoogleIAP backend is created on first access and reused afterwards.
			if(m_iap == null){
				m_iap = new GoogleIAP();
			}
			return m_iap;
		}
	}

	public IAPItems[] Items{ 
		get{
			return items.ToArray();
		}
	}

	// Use this for initialization
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		if (!instance) instance = (IAP) FindObjectOfType(typeof(IAP));
	}
	void Start () {
		// debug defaults to true, so the backend is initialized only when the inspector turns it
		// off.
		if(!debug){
			string[] consumeableArr = null;
			List<string> consumeableItemList = new List<string>();

			foreach (IAPItems item  in items) {
				consumeableItemList.Add(item.ItemId);
			}
			consumeableArr = consumeableItemList.ToArray();
			InAppPurchase.InitializeIAP (publicKey, consumeableArr);
		}
	}

	public void ReviewReceipts(){
		InAppPurchase.ReviewReceipts ();
		InAppPurchase.ReviewStatReceipts ();
	}

	public void PurchaseItem(int id, Action<int, bool, string> callback){

		// An id that is not in items leaves tempItem null, so the tempItem.Id read below throws
		// before any purchase starts.
		IAPItems tempItem = items.Find (delegate(IAPItems obj) {
			return obj.Id == id;
		});

		// Turns the response into a string: a string passes as is, a dictionary yields its
		// "message" entry (throwing if the key is absent), and anything else gives an empty
		// string. Each PurchaseItem call overwrites this field.
		inAppCallback = (bool succeed, object responseMessage) => {

			string tempString = string.Empty; 
			
			if(responseMessage is string){
				tempString = responseMessage.ToString();
			}else if(responseMessage is Dictionary<string,object>){
				Dictionary<string, object> tempDict = responseMessage as Dictionary<string, object>;
				tempString = tempDict["message"].ToString();
			}
			
			if(callback != null){
				callback(tempItem.Id, succeed, tempString);
			}
		};
		
		InAppPurchase.PurchaseItem (tempItem.Id, tempItem.ItemId, inAppCallback);
	}
}
