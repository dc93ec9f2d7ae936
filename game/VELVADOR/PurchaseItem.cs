/*
 * A serializable purchasable item, known only by its ID string.
 */
namespace VELVADOR
{
    [System.Serializable]
    public class PurchaseItem
    {
        public string ID;
    }
}
