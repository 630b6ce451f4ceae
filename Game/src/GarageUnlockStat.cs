/*
 * Shows a purchase popup for one of four personnel upgrades and buys the matching in-app item.
 * InitializeGarageUnlock must run before UnlockStat, because it sets the index field that chooses
 * both the price shown and the item bought. On a successful purchase, the linked GarageStats is
 * refreshed and the popup transitions out.
 */
using UnityEngine;

public class GarageUnlockStat : IxraLiaPopup, IMenuTransition {

    [SerializeField]
    private GameObject[] personel;
    [SerializeField]
    private UILabel header;
    [SerializeField]
    private UILabel content;
    [SerializeField]
    private UILabel price;
    [SerializeField]
    private UILabel[] headersContent;
    [SerializeField]
    private UILabel[] personelContent;
    [SerializeField]
    private GarageStats garageStat;
    [SerializeField]
    private int index = -1;

    /// <summary>
    /// Hides all four personnel objects, then shows one and copies its header and text. An id
    /// outside 0 to 3 matches no case, so index keeps its previous value.
    /// </summary>
    public void InitializeGarageUnlock(int id)
    {
        personel[0].SetActive(false);
        personel[1].SetActive(false);
        personel[2].SetActive(false);
        personel[3].SetActive(false);

        // The label arrays are not read in id order: id 1 uses element 2, and id 3 uses element 1.
        switch(id)
        {
            case 0:
                index = 14;
                personel[0].SetActive(true);
                header.text = headersContent[0].text;
                content.text = personelContent[0].text;
                break;
            case 1:
                index = 15;
                personel[1].SetActive(true);
                header.text = headersContent[2].text;
                content.text = personelContent[2].text;
                break;
            case 2:
                index = 16;
                personel[2].SetActive(true);
                header.text = headersContent[3].text;
                content.text = personelContent[3].text;
                break;
            case 3:
                index = 17;
                personel[3].SetActive(true);
                header.text = headersContent[1].text;
                content.text = personelContent[1].text;
                break;
        }
        // Reads the price of the selected item, for example item 14 when id is 0.
        price.text = "$" + IAP.Manager.Items[index].Price;
    }

    public void UnlockStat()
    {
        Debug.LogError("?? UnlockStat");
        int inPaymentType = 3;
        int insecurePurchaseToken = 299;

        Singleton<Endpoints>.Instance.SetInsecurePurchase(inPaymentType, insecurePurchaseToken);
        // The callback's second argument reports success. On failure the popup stays open and the
        // stats are left unchanged.
        IAP.Manager.PurchaseItem(index, (i, boo, str) =>
        {
            if (boo)
            {
                garageStat.UpdateStat();
                Singleton<Menu>.Instance.TransitionKeys("GarageUnlockStat", TransitionState.Out, null);
            }
        });
    }
}
