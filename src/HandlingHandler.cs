/*
 * Charges 1500 from stored money when checked and refunds it when unchecked, then updates the
 * money label and UpgradeHandler. Unlike the other upgrade toggles, it writes no flag of its own.
 * The first call only marks the scene as rendered.
 */
using UnityEngine;

public class HandlingHandler : MonoBehaviour {

	private bool isscenerendered;
	private UILabel moneylabel;
	private UpgradeHandler upgradehandler;
	
	public bool ischecked;
	
	void Start () {
		ischecked = false;
		
		upgradehandler = GameObject.FindGameObjectWithTag("upgradehandler").GetComponent<UpgradeHandler>();
		moneylabel = GameObject.FindGameObjectWithTag("moneylabel").GetComponent<UILabel>();
	}
	
	public void toggleclicked(){
		if(isscenerendered){
			if(!ischecked){
				ischecked = true;
				updateMoneyText(-1500);
			}
			else{
				ischecked = false;
				updateMoneyText(1500);
			}
		}
		
		isscenerendered = true;
	}
	
	private void updateMoneyText(int amt){
		int money = PlayerPrefs.GetInt("money");
		
		money+=amt;
		
		PlayerPrefs.SetInt("money",money);
		
		moneylabel.text = "$" + money.ToString();
		
		upgradehandler.UpdateCheckboxes();
	}

}
