/*
 * Fills a leaderboard from the server. getDataList destroys the rows under every table header and
 * then starts FetchData. FetchData shows the loader while the request runs, parses the JSON reply,
 * and creates an OnlinePlayer for each entry except this device's. Each OnlinePlayer places itself
 * using the entry's index.
 */
using UnityEngine;
using System.Collections;

public class ChallengeTopHandler : MonoBehaviour{
    public GameObject loader;
    public GameObject[] tableheaders;
    public GameObject[] onlineplayerprefabs;

    /// <summary>
    /// Built once when the field is initialised, with this device's unique identifier in the query.
    /// </summary>
    private string URL="http://203.0.113.10/highwayrider/getTop5.php?uid="+SystemInfo.deviceUniqueIdentifier;

    // Use this for initialization
    void Start(){
        getDataList();
    }

    public void getDataList(){
        for(int i = 0; i<tableheaders.Length; i++){
            GameObject g=tableheaders[i];

            // Destroy takes effect only at the end of the frame, so childCount stays fixed during
            // this loop and every child is removed.
            for(int j = 0; j<g.transform.childCount; j++){
                Destroy(g.transform.GetChild(j).gameObject);
            }
        }

	
        StartCoroutine(FetchData());
    }

    // Fetch the data from server
    private IEnumerator FetchData(){
        loader.SetActive(true);
        WWW www=new WWW(URL);
        yield return www;
        loader.SetActive(false);
        SimpleJSON.JSONNode n=SimpleJSON.JSON.Parse(www.text);
		
		for(int i = 0; i<n.Count; i++){
            string uuid = n[i]["UID"];

            // Skipped rows still use up their index, because i counts every entry in the reply.
            if(uuid != SystemInfo.deviceUniqueIdentifier){
                OnlinePlayer p=new OnlinePlayer(uuid,n[i]["NAME"],float.Parse(n[i]["highscore"],System.Globalization.CultureInfo.InvariantCulture));
                p.initialize(i,tableheaders,onlineplayerprefabs);
            }
        }
    }
}
