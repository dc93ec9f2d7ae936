/*
 * Counts currency and level-completion events passed to OfferTrigger. When a counter reaches its
 * threshold, it resets that counter and shows a randomly chosen offer button. BtnHandler starts a
 * Unibiller purchase for the item at the stored index and hides that button. The manager's
 * purchase callback lets BtnHandler work again. Awake stores the component in a static field so
 * other scripts can reach it through GetInstance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VELVADOR {
	public class SpecialOffer : MonoBehaviour
	{
		/// <summary>
		/// Overwritten by each Awake, so GetInstance returns the most recently woken SpecialOffer.
		/// </summary>
		private static SpecialOffer instance;
		
		public bool DEBUG;

		public enum OfferTriggerType
		{
			CURRENCY,
			LEVELSCOMPLETED
		}

		public UnibillerManager Manager;
		public Button[] OfferBtns;
		public PurchaseItem[] Items;
		public string DeveloperPayload;

		public int CurrencyAmountToTrigger;
		public int LevelsCompletedAmountToTrigger;

		OfferTriggerType offerTriggerType;
		bool isEnabled;
		int curCurrencyAmount;
		int curLevelsCompleteAmount;
		/// <summary>
		/// Chosen in ShowSpecialOffer and used to index both OfferBtns and Items, so OfferBtns
		/// needs at least as many entries as Items.
		/// </summary>
		int index;

		void Awake(){
			if(OfferBtns != null)
			{
				isEnabled = true;
			}
			instance = this;
		}


		void OnEnable(){
			Manager.OnReceivePurchaseState += onReceivePurchaseState;
		}

		void OnDisable(){
			Manager.OnReceivePurchaseState -= onReceivePurchaseState;
		}

		void onReceivePurchaseState (bool succes, string id)
		{
			if(DEBUG) { Debug.Log("Purchase with id: " + id + " is succes: " + succes); }
			// The succes flag is not checked, so a failed purchase also lets BtnHandler run again.
			isEnabled = true;
			OfferBtns[index].enabled = false;
		}

		public void OfferTrigger(OfferTriggerType type)
		{
			switch(type)
			{
			case OfferTriggerType.CURRENCY:
				if(DEBUG) { Debug.Log("OfferTrigger - Currency"); }
				curCurrencyAmount++;
				CheckCurrencyCondition();
				break;
			case OfferTriggerType.LEVELSCOMPLETED:
				if(DEBUG) { Debug.Log("OfferTrigger - LevelsCompleted"); }
				curLevelsCompleteAmount++;
				CheckLevelsCompleteCondition();
				break;
			}
		}

		void CheckCurrencyCondition()
		{
			// With CurrencyAmountToTrigger at 3, the third trigger shows an offer and resets the
			// count to 0. A threshold of 0 or less fires on every trigger.
			if(curCurrencyAmount >= CurrencyAmountToTrigger)
			{
				if(DEBUG) { Debug.Log("Currency is above amount: " + CurrencyAmountToTrigger); }
				curCurrencyAmount = 0;
				ShowSpecialOffer();
			}
		}

		void CheckLevelsCompleteCondition()
		{
			if(curLevelsCompleteAmount >= LevelsCompletedAmountToTrigger)
			{
				if(DEBUG) { Debug.Log("Levels completed is above amount: " + LevelsCompletedAmountToTrigger); }
				curLevelsCompleteAmount = 0;
				ShowSpecialOffer();
			}
		}

		void ShowSpecialOffer()
		{
			if(DEBUG) { Debug.Log("Show Special Offer"); }
			index = ChooseRandomOffer();
			OfferBtns[index].enabled = true;
			OfferBtns[index].gameObject.SetActive(true);
		}

		int ChooseRandomOffer()
		{
			// The integer overload excludes the upper bound, so with 4 items the result is 0 to 3.
			return Random.Range(0, Items.Length);
		}

		public void BtnHandler()
		{
			// False from a purchase until the manager reports back, which blocks a second
			// purchase.
			if(!isEnabled) { return; }

			Debug.Log("Index: " + index);
			Debug.Log(Items.Length);
			Unibiller.initiatePurchase(Items[index].ID, DeveloperPayload);
			DisableBtn();
		}

		public void DisableBtn()
		{
			isEnabled = false;
			OfferBtns[index].enabled = false;
			OfferBtns[index].gameObject.SetActive(false);
		}

		public static SpecialOffer GetInstance()
		{
			return instance;
		}
		
	}
}
