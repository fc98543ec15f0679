/*
 * Handles restored Google Play purchases. Start registers OnRestorePurchases as the restore
 * callback, which unlocks the coin doubler or ad removal and queues every other non-empty product
 * id into tList, setting thingsToConsume. The next Update copies the queued ids into
 * productsToConsume, logs each one and clears the flag, so that work happens on the main loop
 * rather than inside the callback.
 */
using System;
using UnityEngine;

public class GoogleIAPHelper : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so instance is null before any Awake has run.
	/// </summary>
	private static GoogleIAPHelper _instance;

	private bool thingsToConsume;
	private IAP.TransactionList tList;
	private string[] productsToConsume;

	public static GoogleIAPHelper instance{
		get{
			return _instance;
		}
	}

	void Awake(){
		_instance = this;
	}
	
	void Start () {
		GoogleV2IAP.SetRestoreTransactionsCompletionHandler(OnRestorePurchases);
		GoogleV2IAP.SetReadyToRestoreAction(AreWeReadyToRestore);

		thingsToConsume = false;
		tList = new IAP.TransactionList();
	}


	void Update(){
		
		if(thingsToConsume){
			productsToConsume = new string[ tList.Count ];
			
			for(int idx=0; idx<tList.Count; ++idx){
				string pid = tList[idx].productId;
				productsToConsume[idx] = pid;
				Debug.Log("aw out Consume "+pid);
			}
			
			if(productsToConsume.Length > 0){
			}
			
			thingsToConsume = false;
		}
	}

	private void OnRestorePurchases(bool success, IAP.TransactionList transactionList){
		if( success ){


			for( int idx=0; idx < transactionList.Count; idx++ ){
				string pid = transactionList[idx].productId;
				if(!string.IsNullOrEmpty(pid)){
					if(pid == "wbcw.iap.special.coindoubler"){
						PlayerProgress.SetCoinDoubler();
					}
					if(pid == "wbcw.iap.special.removeads"){
						PlayerProgress.SetNoAdverts();
						Example.comp.RemoveBannerAd();
					}
					
					Debug.Log("aw out restore "+pid);
					// The two special ids return false here, so they are unlocked but never
					// queued.
					if(this.IsProductConsumable(pid)){
						IAP.Transaction tActive = new IAP.Transaction();
						tActive.productId = pid;
						tActive.quantity = 1;
						tList.Add(tActive);
						thingsToConsume = true;
					}
				}
			}
		}
	}
	
	private bool AreWeReadyToRestore(){
		return true;
	}


	public bool IsProductConsumable(string pid){
		Debug.Log("IsProductConsumable "+pid);
		// The comparison ignores case, and any other id, even an unknown one, counts as
		// consumable.
		if(String.Compare(pid, "wbcw.iap.special.coindoubler", true) == 0){
			return false;
		}
		if(String.Compare(pid, "wbcw.iap.special.removeads", true) == 0){
			return false;
		}
		return true;
	}

}
