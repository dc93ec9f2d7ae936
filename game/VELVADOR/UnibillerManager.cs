/*
 * Relays Unibiller's purchase answers, with the success flag and product id unchanged, to its own
 * OnReceivePurchaseState event. It subscribes in OnEnable and unsubscribes in OnDisable, so a
 * disabled or destroyed manager stops relaying them.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class UnibillerManager : MonoBehaviour
    {
        static UnibillerManager instance;

        public event System.Action<bool, string> OnReceivePurchaseState;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            Unibiller.onPurchaseAnswered += onPurchaseAnswered;
        }

        void OnDisable()
        {
            Unibiller.onPurchaseAnswered -= onPurchaseAnswered;
        }

        void onPurchaseAnswered(bool success, string id)
        {
            if( OnReceivePurchaseState != null )
                OnReceivePurchaseState( success, id );
        }

        static public UnibillerManager GetInstance()
        {
            return instance;
        }
    }
}
