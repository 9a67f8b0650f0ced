/*
 * Toggles the engine upgrade flag in PlayerPrefs and charges or refunds 1500 from the stored
 * money. It then refreshes the money label and has UpgradeHandler update its checkboxes. The first
 * toggleclicked call only sets isscenerendered and changes nothing.
 */
using UnityEngine;

public class EngineUpgradeHandler : MonoBehaviour {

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
				PlayerPrefs.SetInt("isengineupgrade", 1);
				updateMoneyText(-1500);
			}
			else{
				ischecked = false;
				PlayerPrefs.SetInt("isengineupgrade", 0);
				updateMoneyText(1500);
			}
		}
		
		isscenerendered = true;
	}
	
	/// <summary>
	/// amt is added as given. For example, a stored 2000 with -1500 leaves 500, which is saved and
	/// shown as "$500".
	/// </summary>
	private void updateMoneyText(int amt){
		int money = PlayerPrefs.GetInt("money");
		
		money+=amt;
		
		PlayerPrefs.SetInt("money",money);
		
		moneylabel.text = "$" + money.ToString();
		
		upgradehandler.UpdateCheckboxes();
	}

}
