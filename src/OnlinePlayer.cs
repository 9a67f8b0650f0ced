using UnityEngine;

/// <summary>
/// A row of the online tables: under each header a copy of its prefab, the first showing the
/// player's name and the second the best time.
/// </summary>
public class OnlinePlayer {
	
	public string uid;
	public string name;
	public float highscore;
	
	public OnlinePlayer(string uid, string name, float highscore){
		this.uid=uid;
		this.name=name;
		this.highscore=highscore;
	}
	
	public void initialize(int row, GameObject[] tableheaders, GameObject[] onlineplayerprefabs){
		string besttime=string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(highscore/3600), Mathf.Floor(highscore/60%60), Mathf.Floor(highscore%60));
		string[] values={name, besttime};
		
		for(int i=0;i<tableheaders.Length;i++){
			GameObject cell=(GameObject)Object.Instantiate(onlineplayerprefabs[i]);
			cell.transform.parent=tableheaders[i].transform;
			cell.transform.localPosition=new Vector3(0,-40*(row+1),0);
			cell.GetComponent<UILabel>().text=values[i];
			cell.SetActive(true);
		}
	}
}
