/*
 * Drives a garage screen that shows one bike at a time with its stats and lets the player buy it.
 * Awake reads the owned bike index from currentbike, which is also the first bike displayed.
 * updateSprites then activates only that bike, and updateSliders fills in the sliders, labels and
 * buy button state. shownextbike and showpreviousbike cycle the index with wraparound. buybike
 * adds back the owned bike's price, charges the displayed one, and records the displayed bike as
 * owned.
 */
using UnityEngine;

public class GarageController : MonoBehaviour {

	public GameObject[] bikes;
	public GameObject notcash;
	public GameObject ownedbike;
	
	private int currentdisplaybike;
	private int totalbikes;
	
	private int[] bike0;
	private int[] bike1;
	private int[] bike2;
	private int[] bike3;
	private int[] bike4;
	
	/// <summary>
	/// Indexed by the owned bike number in buybike. Each value matches the fifth entry of the stat
	/// array with the same index.
	/// </summary>
	private int[] bikeprices = new int[]{14500, 30000, 40000, 50000, 60000};

	private UISlider sliderweight;
	private UISlider sliderrpm;
	private UISlider slidertorque;
	private UISlider sliderbraketorque;
	
	private UILabel valueweight;
	private UILabel valuerpm;
	private UILabel valuetorque;
	private UILabel valuebraketorque;
	private UILabel valueprice;
	private UILabel valuecash;
	private UILabel buyerror;
	private UIImageButton buybutton;
	
	private int[] bike;

	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		sliderweight = GameObject.FindGameObjectWithTag("sliderweight").GetComponent<UISlider>();
		sliderrpm = GameObject.FindGameObjectWithTag("sliderrpm").GetComponent<UISlider>();
		slidertorque = GameObject.FindGameObjectWithTag("slidertorque").GetComponent<UISlider>();
		sliderbraketorque = GameObject.FindGameObjectWithTag("sliderbraketorque").GetComponent<UISlider>();

		valueweight = GameObject.FindGameObjectWithTag("valueweight").GetComponent<UILabel>();
		valuerpm = GameObject.FindGameObjectWithTag("valuerpm").GetComponent<UILabel>();
		valuetorque = GameObject.FindGameObjectWithTag("valuetorque").GetComponent<UILabel>();
		valuebraketorque = GameObject.FindGameObjectWithTag("valuebraketorque").GetComponent<UILabel>();
		valueprice = GameObject.FindGameObjectWithTag("valueprice").GetComponent<UILabel>();
		valuecash = GameObject.FindGameObjectWithTag("valuecash").GetComponent<UILabel>();
		buybutton = GameObject.FindGameObjectWithTag("buybutton").GetComponent<UIImageButton>();
		buyerror = GameObject.FindGameObjectWithTag("buyerror").GetComponent<UILabel>();
		
		currentdisplaybike = PlayerPrefs.GetInt("currentbike");
		
		totalbikes =  bikes.Length;
		
		//{ weight, rpm, torque, brake torque, price}
		bike0 = new int[]{495, 3400, 60, 410, 14500};
		bike1 = new int[]{480, 3500, 65, 440, 30000};
		bike2 = new int[]{470, 3770, 70, 420, 40000};
		bike3 = new int[]{455, 3800, 77, 450, 50000};
		bike4 = new int[]{430, 4000, 80, 500, 60000};
		
		updateSprites();
		updateSliders();
	}
	
	private void updateSliders(){
		// Only indices 0 to 4 select a stat array, so the bikes array must line up with these
		// indices.
		if(currentdisplaybike == 0){
			bike = bike0;
		}
		else if(currentdisplaybike == 1){
			bike = bike1;
		}
		else if(currentdisplaybike == 2){
			bike = bike2;
		}
		else if(currentdisplaybike == 3){
			bike = bike3;
		}
		else if(currentdisplaybike == 4){
			bike = bike4;
		}
		
		//{ weight, rpm, torque, brake torque}
		
		sliderweight.sliderValue = bike[0]/600.0f;
		valueweight.text = bike[0].ToString();
		
		// Each slider shows its stat as a fraction of a fixed maximum. For example, rpm 3770 /
		// 6000 is about 0.63. Weight and brake torque use 600, and torque uses 120.
		sliderrpm.sliderValue = bike[1]/6000.0f;
		valuerpm.text = bike[1].ToString();
		
		slidertorque.sliderValue = bike[2]/120.0f;
		valuetorque.text = bike[2].ToString();
		
		sliderbraketorque.sliderValue = bike[3]/600.0f;
		valuebraketorque.text = bike[3].ToString();
		
		valueprice.text = "$" + bike[4].ToString();
		int cashamt = PlayerPrefs.GetInt("money");
		valuecash.text = "$" + cashamt.ToString();
		
		int ownedbikenumber = PlayerPrefs.GetInt("currentbike");
		// There are three states: the displayed bike is owned, there isn't enough cash, or it can
		// be bought. The first two disable the button and show a notice.
		if(currentdisplaybike == ownedbikenumber){
			buyerror.enabled = true;
			buyerror.text = string.Empty;
			ownedbike.SetActive(true);
			notcash.SetActive(false);
			buybutton.isEnabled = false;
		}
		else if( cashamt < bike[4] ){
			buyerror.enabled = true;
			buyerror.text = string.Empty;
			ownedbike.SetActive(false);
			notcash.SetActive(true);
			buybutton.isEnabled = false;
		}
		else{
			buyerror.enabled = false;
			ownedbike.SetActive(false);
			notcash.SetActive(false);
			buybutton.isEnabled = true;
		}
	}
	
	private void updateSprites(){
		// Exactly one bike is active when currentdisplaybike is within range.
		for(int i=0;i<totalbikes;i++){
			if(i != currentdisplaybike){
				bikes[i].SetActive(false);
			}
			else{
				bikes[i].SetActive(true);
			}
		}
	}
	
	public void shownextbike(){
		currentdisplaybike += 1;
		// With 5 bikes, index 4 moves forward to 0.
		if(currentdisplaybike>=totalbikes){
			currentdisplaybike = 0;
		}
		updateSprites();
		updateSliders();
	}
	
	public void showpreviousbike(){
		currentdisplaybike -= 1;
		// Index 0 moves back to totalbikes-1, which is 4 for 5 bikes.
		if(currentdisplaybike< 0){
			currentdisplaybike = totalbikes-1;
		}
		updateSprites();
		updateSliders();
	}
	
	public void buybike(){
		// The owned bike's price counts toward the purchase. For example, with bike 0 owned and
		// 45000 cash, buying bike 2 gives 45000 + 14500 - 40000 = 19500.
		int price = bikeprices[PlayerPrefs.GetInt("currentbike")];
		int currentcash = PlayerPrefs.GetInt("money");
		PlayerPrefs.SetInt("money", currentcash+price);
		int newCash = PlayerPrefs.GetInt("money");
		int finalcash = newCash - bike[4];
		PlayerPrefs.SetInt("money", finalcash);
		// The displayed bike becomes the owned one, so updateSliders then shows the owned state.
		PlayerPrefs.SetInt("currentbike",currentdisplaybike);
		updateSliders();
	}

}
