/*
 * Start runs a coroutine that counts down from countMax once per second, shows GO!, then sets
 * start and uses reflection to set CanGO on the car's Drivetrain. Update adds frame time to
 * pastTime while racing, and escape pauses time and audio and opens the menu. A trigger hit after
 * Checkpoint is tagged Checked sets the static isFinished. OnGUI then shows the result, keeps the
 * lower time in PlayerPrefs and draws buttons that restore time and audio before loading a level.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Counts down, then enables driving and starts the race clock; also saves the best time and
/// draws the pause and finish menus.
/// </summary>
public class Timer : MonoBehaviour {

    public string levelToLoad; 
    
    public float pastTime;
    /// <summary>
    /// Static, so it outlives scene reloads; both level-loading buttons reset it to false first.
    /// </summary>
    public static bool isFinished = false;
    public GUIText guiTime; 
    public GUIText highScore; 
    
    public GUISkin customSkin; 
    public bool showMoreGui = false; 
    public bool isVisible = true;
    public bool showTextField = true;
    
    public bool labelEnable = true;
 
// TimerStart
    public bool start = false;
    public bool OnMenu = false;
    public bool Scoreboard = false;
    public Transform Checkpoint;
    
    public GameObject TimeObj;
    
     //COUNTDOWN//
    public GUIText guiCountDown;
    /// <summary>
    /// Seconds to count; 3 shows 3, 2, 1, then GO!, one second each, so driving starts after about
    /// four seconds.
    /// </summary>
    public int countMax;
    int countDown;
 
    void Start(){
    	guiCountDown.enabled = true;
    	StartCoroutine(GameStart());
   }
 
    IEnumerator GameStart(){
    	countDown = countMax;
         
    	while ( countDown > 0 ){

            guiCountDown.text = countDown.ToString();

            yield return new WaitForSeconds(1);
            countDown--;
	   }
       guiCountDown.text = "GO!";
       yield return new WaitForSeconds(1);
       guiCountDown.enabled = false;
    //TIMERSTART//
       start= true;
       // A Car-tagged object with a Drivetrain component must exist when the countdown ends.
       GameObject car = GameObject.FindWithTag("Car");
       var drivingScript = car.GetComponent("Drivetrain");
           SetMember(drivingScript, "CanGO", true);
           
   }

    /// <summary>
    /// Tries a public field first and falls back to a property of that name, which must exist and
    /// be writable.
    /// </summary>
    static void SetMember(object target, string name, object value){
       var type = target.GetType();
       var field = type.GetField(name);
       if (field != null)
       {
       field.SetValue(target, value);
       return;
       }
       type.GetProperty(name).SetValue(target, value, null);
    }
   
    void OnTriggerEnter( Collider trigger ){ 
       // Any collider entering counts; the finish only registers once the checkpoint has been
       // tagged Checked.
       if (Checkpoint.tag == "Checked")
       {
       isFinished = true;
       OnMenu = false;
       }
    }
     
    
    void Update () {    
    
    if (TimeObj.tag == "ON")
       { Scoreboard = true;
         showMoreGui = true;
         isVisible = false;
         labelEnable = false; }
   //PAUSEBUTTON//
   if (Input.GetKey ("escape")) 
   {   OnMenu = true; 
       start = false;
       showMoreGui = true;
       isVisible = false;
       labelEnable = false;
       // A zero time scale freezes WaitForSeconds and deltaTime, and clearing start also stops the
       // clock.
       Time.timeScale =  0;
       AudioListener.pause = true; }

   //TIMERSPEED//
      if(!isFinished && start == true ){
         pastTime += Time.deltaTime;     
      }      
 
      guiTime.text = "Time elapsed\n" + pastTime; 
      } 
     
      
 //Highscore//   
 void Awake() {
 // Awake runs before Start; with no saved key GetFloat returns 0.
 highScore.text = "Previous Time\n" + "Time: " + PlayerPrefs.GetFloat("BestTime96"); }
   
      
    void OnGUI () {
        GUI.skin = customSkin;
        if(isFinished || OnMenu){
        // Placeholder record, so a first finish of, say, 85.3 is saved when no best time exists
        // yet.
        float bestTime = 9999.99f;
        string TIMENAMER = "Player";
        
        if(PlayerPrefs.HasKey("BestTime96")){
          //CHECKING Highscore//   
          bestTime = PlayerPrefs.GetFloat("BestTime96");}
          if(PlayerPrefs.HasKey("PlayerName")){        
          TIMENAMER = PlayerPrefs.GetString("PlayerName"); }

        
       // OnGUI runs several times per frame, so these steps repeat for as long as the result is
       // shown.
       if(!OnMenu && isFinished && !Scoreboard){
       ((Behaviour)GetComponent("SendScore")).enabled = true;
       GUI.Label (new Rect(Screen.width/2-190, Screen.height-380 ,1000, 50),"You completed the race in " + pastTime + " seconds!");
       PlayerPrefs.SetString("PlayerName", TIMENAMER);
         //SETTING OUR Highscore// 
        if(pastTime < bestTime){ PlayerPrefs.SetFloat("BestTime96", pastTime);}
        // TimeObj's name carries the saved best time as text.
        TimeObj.name = PlayerPrefs.GetFloat("BestTime96").ToString();}
        
        
       

       if(showMoreGui){ 
       //MENU BUTTONS//
        if(OnMenu == true){
        if (GUI.Button (new Rect (Screen.width/2-130, 160,300,40), "RETURN"))  {
        OnMenu = false;
        start= true;
        // Time scale persists across scene loads, so each button resets it and unpauses audio.
        Time.timeScale =  1;
        AudioListener.pause = false;}
        }
         
        if (GUI.Button (new Rect (Screen.width/2-130, 200, 300,40), "TO MENU")){
          isFinished = false; 
          Time.timeScale =  1;
          AudioListener.pause = false;
          Application.LoadLevel(levelToLoad); 
        }
        
        if (GUI.Button (new Rect(Screen.width/2-130,240,300,40), "PLAY AGAIN")){
          isFinished = false;
          Time.timeScale =  1;
          AudioListener.pause = false;
          Application.LoadLevel(Application.loadedLevel); 
        }
       } 
       }
    }
    
}
