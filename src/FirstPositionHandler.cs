/*
 * Toggles the isfirst flag in PlayerPrefs, which BikerRaceProperties reads to start the HUD at
 * first place. It charges 1500 when checked, refunds it when unchecked, and then updates the money
 * label and UpgradeHandler.
 */
using UnityEngine;

public class FirstPositionHandler : MonoBehaviour {

	private bool isscenerendered;
	private UILabel moneylabel;
	private UpgradeHandler upgradehandler;
	
	public bool ischecked;
	
	void Start () {
		ischecked = false;
		
		upgradehandler = GameObject.FindGameObjectWithTag("upgradehandler").GetComponent<UpgradeHandler>();
		moneylabel = GameObject.FindGameObjectWithTag("moneylabel").GetComponent<UILabel>();		
	}
	
	/// <summary>
	/// The first call only marks the scene as rendered, so it neither toggles nor changes money.
	/// </summary>
	public void toggleclicked(){
		if(isscenerendered){
			if(!ischecked){
				ischecked = true;
				PlayerPrefs.SetInt("isfirst", 1);
				updateMoneyText(-1500);
			}
			else{
				ischecked = false;
				PlayerPrefs.SetInt("isfirst", 0);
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
