using UnityEngine;


public class PrizesDisplayController : MonoBehaviour {

	[SerializeField] GameObject 	prizeObjectGrp;			//Object group dependencies
	[SerializeField] UILabel 		rankRange;				//Range of ranks this prize is awarded to
	[SerializeField] UISprite 		prizeIcon;				//Object sprite for prize icon (Coin, Diamond)
	[SerializeField] UILabel 		prizeAmount;			//Quantity or name of prize


    public void SetActive(bool isActive)
    {
        prizeObjectGrp.SetActive(isActive);
    }

	public void Initialize(int startRange,PrizeEntry prizeEntry) {

        // Shows "5" when one rank gets the prize, otherwise "3-5".
        if (startRange == prizeEntry.prizeClassRank){
            rankRange.text = startRange + "";
        }
        else{
			rankRange.text = startRange + "-" + prizeEntry.prizeClassRank;
		}

		//Set the prize text: translated description for points, bike name for bikes, otherwise the quantity
		if (prizeEntry.prizeClassID == 4) {
			prizeAmount.text = Game.Instance.GetTranslatedText(prizeEntry.prizeClassDesc);
        } else if (prizeEntry.prizeClassID == 3) {
            // For bikes, prizeClassNumber holds the bike id; a category other than the three below
            // leaves the previous text.
            BikeInfoTable bikeEntry = BikeTables.itemList.Find(o => o.id == prizeEntry.prizeClassNumber);

            if (bikeEntry.category == "Open")
            {
                prizeAmount.text = Game.Instance.GetTranslatedText("open_label") + " " + bikeEntry.name;
            }
            
            if (bikeEntry.category == "Team")
            {
                prizeAmount.text = bikeEntry.team_name;
            }           

            if (bikeEntry.category == "Pro Team")
            {
                prizeAmount.text = bikeEntry.first_name + " " + bikeEntry.last_name;
            }

        } else {
			prizeAmount.text = prizeEntry.prizeClassNumber + "";
		}

		//Set prize icon if prize is nonzero, otherwise hide object
		string tempSpriteName = string.Empty;
		// Bikes (3) and points (4) get an empty sprite name.
		if (prizeEntry.prizeClassID == 1) {					//Coins
			tempSpriteName = "icon_coins";
		} else if (prizeEntry.prizeClassID == 2) {			//Diamonds
			tempSpriteName = "icon_diamonds";
		} else {
			tempSpriteName = string.Empty;
		}
		//3 BIKE & 4 POINTS dont have prize icon sprites

		if (prizeIcon != null) {
			prizeIcon.spriteName = tempSpriteName;
    	}

		// Runs last so the labels are set even when ID 0 hides the row.
		SetActive (prizeEntry.prizeClassID != 0);	//Nothing (i.e. ID == 0) is an option for prize

	}

}
