/*
 * Scales the store panel from zero to full size when it is enabled, turning on BlurObject once it
 * is nearly grown. Purchase buttons work only after the grow-in finishes or a purchase callback
 * arrives. Dismiss hides the blur, shrinks the panel and deactivates its GameObject half a second
 * after it reaches zero.
 */
using UnityEngine;

namespace VELVADOR {
	public class Store : MonoBehaviour
	{
		public UnibillerManager Manager;
		public PurchaseItem[] Items;
		public bool DEBUG;
		public string DeveloperPayload;
		
		public float AnimationSpeed;
		public GameObject BlurObject;

		bool isEnabled;
		
		Transform thisTransform;
		
		/// <summary>
		/// Only max is initialised here; min keeps its default of 0.
		/// </summary>
		float min, max = 1;
		bool animateIn, animateOut;
		Vector3 scale, scaleMin = Vector3.zero, scaleMax = Vector3.one;
		// Time when the movement started.
		float startTime;
		// Total distance between the markers.
		float journeyLength;

		void Awake(){
			thisTransform = transform;
			thisTransform.localScale = scaleMin;
			BlurObject.SetActive(false);
		}	


		void Start () {
		
		}

		void OnEnable()
		{
			Manager.OnReceivePurchaseState += onReceivePurchaseState;
			FetchIAPInformation();
			PlayAnim();
		}

		void OnDisable()
		{
			Manager.OnReceivePurchaseState -= onReceivePurchaseState;
		}

		void PlayAnim(){
			startTime = Time.time;
			// The distance from Vector3.zero to Vector3.one is about 1.732.
			journeyLength = Vector3.Distance(scaleMin, scaleMax);
			animateIn = true;
		}


		void onReceivePurchaseState (bool succes, string id)
		{
			if(DEBUG) { Debug.Log("Purchase with id: " + id + " is succes: " + succes); }
			isEnabled = true;
		}
		
		void FetchIAPInformation()
		{
			if(Items == null || Items.Length <= 0){ return;}
		}
		
		public void BtnHandler(int i)
		{
			if(!isEnabled) { return; }
			
			// Blocked again until the manager's purchase callback sets isEnabled.
			Unibiller.initiatePurchase(Items[i].ID, string.Empty);
			isEnabled = false;
		}
		
		public void Dismiss(){
			BlurObject.SetActive(false);
			startTime = Time.time;
			animateOut = true;
		}
		
		void Update(){
			if(animateIn){
				AnimateIn();
			}
			if(animateOut){
				AnimateOut();
			}
		}
		void ReadyToUse(){
			isEnabled = true;
		}

		void DontNeedAnymore (){
			gameObject.SetActive(false);
		}
		
		void AnimateIn(){
			scale = scaleMax;
			// The lerp fraction reaches 1 after journeyLength / AnimationSpeed seconds, for
			// example about 0.87 s at speed 2. Because each frame lerps from the current scale,
			// growth eases in and hits the target exactly once the fraction reaches 1.
			float distCovered = (Time.time - startTime) * AnimationSpeed;
			float fractionOfJourney = distCovered / journeyLength;
			
			thisTransform.localScale = Vector3.Lerp (thisTransform.localScale, scale, fractionOfJourney);
			if(thisTransform.localScale.x >= 0.8f){
				BlurObject.SetActive(true);
			}
			// Unity's Vector3 equality is approximate, so this can end the animation slightly
			// before an exact match.
			if(thisTransform.localScale == scale) {
				animateIn = false;
				ReadyToUse();
			}
		}


		void AnimateOut(){
			scale = scaleMin;
			// Runs ten times slower than the grow-in, timed from when Dismiss was called.
			float distCovered = (Time.time - startTime) * (AnimationSpeed/10);
			float fractionOfJourney = distCovered / journeyLength;
			
			thisTransform.localScale = Vector3.Lerp (thisTransform.localScale, scale, fractionOfJourney);
			if (thisTransform.localScale == scale) {
				animateOut = false;
				Invoke("DontNeedAnymore", 0.5f);
			}
		}
	}
}
