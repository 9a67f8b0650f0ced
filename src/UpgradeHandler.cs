using UnityEngine;

/// <summary>
/// Refreshes the upgrade checkboxes after each money change, as the garage does its Buy button: an
/// upgrade that is not ticked can't be ticked while the money is under its price; a ticked one can
/// always be given back.
/// </summary>
public class UpgradeHandler : MonoBehaviour {
	
	public EngineUpgradeHandler engineupgrade;
	public FirstPositionHandler firstposition;
	public HandlingHandler handling;
	
	private int upgradeprice=1500;
	
	void Start () {
		UpdateCheckboxes();
	}
	
	public void UpdateCheckboxes(){
		int money=PlayerPrefs.GetInt("money");
		engineupgrade.GetComponent<UIImageButton>().isEnabled=engineupgrade.ischecked || money>=upgradeprice;
		firstposition.GetComponent<UIImageButton>().isEnabled=firstposition.ischecked || money>=upgradeprice;
		handling.GetComponent<UIImageButton>().isEnabled=handling.ischecked || money>=upgradeprice;
	}
}
