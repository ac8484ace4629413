using UnityEngine;
using UnityEngine.UI;

public class SimpleCashTextUpdater: MonoBehaviour {
    private VR_GameSystem gs;
    public Text cashText;

	private int tousandsINT;
	private int restINT;
	private string rest = "000";
	private string tousands = "0.";

	private void OnEnable() {
        if (gs == null) {
            gs = VR_GameSystem.Inst;
        }
        gs.Events.OnCashChange.AddListener(OnCashChange);
		// The event fires only on changes, so the current cash is shown at once.
		OnCashChange(gs.stats.Cash);
	}

	private void OnDisable() {
		if(gs != null) {
			gs.Events.OnCashChange.RemoveListener(OnCashChange);
		}
	}

	private void OnCashChange(int value) {
		// How this works:
		// 1) if cash is larger than 999, put "." in the tousands and subtract from rest
		// 2) make sure there are correct amount of zeros in the rest
		// 3) we dont have to take care of situations where we use less than 1000 cash becease it just goes directly to this
		if (value > 999) {
			tousandsINT = Mathf.RoundToInt(value / 1000);//for ex. 3010 / 1000 = 3
			// With "." as group separator, 1234567 gives 1234, then "1.234." and, with the rest,
			// "1.234.567".
			tousands = tousandsINT.ToString("#,0", new System.Globalization.NumberFormatInfo { NumberGroupSeparator = "." }) + ".";//adding "." if its over 1 000

			restINT = value - (tousandsINT * 1000);//we get 3 000, 3010 minus this = 10

			if(restINT > 99) {
				rest = string.Empty + restINT;
            }
			else if (restINT < 100 && restINT > 9) {
				rest = "0" + restINT;
			}
			else if (restINT < 10){
				rest = "00" + restINT;
			}
		}
		else {
			// Below 1000, negatives included, the value shows unpadded: 999 as "999".
			tousands = string.Empty;

			restINT = value;
			rest = string.Empty + restINT;
		}

		cashText.text = tousands + rest;
	}
}
