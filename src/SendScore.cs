using UnityEngine;
using System.Collections;

public class SendScore : MonoBehaviour { //ENABLED BY TIMER AT THE FINISH//

    public string url; //SCORE BOARD//
    public GameObject TimeObj;

    IEnumerator Start(){
       var form = new WWWForm();
       form.AddField("name", PlayerPrefs.GetString("PlayerName"));
       form.AddField("time", TimeObj.name);
       yield return new WWW(url, form);
       // REACHED ONLY AFTER THE POST ENDS, EVEN ONE THAT FAILED.
       TimeObj.tag = "ON";
    }
}
