/*
 * Each frame reads the car's MagnVel through reflection on its Drivetrain, shows the wrong-way
 * texture when that speed exceeds 40 inside a Reverse-tagged trigger, and turns this object toward
 * the CheckOfPoint-tagged object as a pointer back to the track.
 */
using UnityEngine;
 
 public class WrongWay : MonoBehaviour {
 
    public GUITexture theGuiObject;
 
    public int Kmh; //SPEED DETECTION//
 
    public bool DirectColl;
    
    public Transform target; //ARROW BACK ON TRACK//
	public Vector3 direction;
 
 void Start () {
   	var theGameObject = GameObject.Find("GuiText Wrong way");
    theGuiObject = theGameObject.guiTexture;
 	}
 
 void Update() {
 	var theCar = GameObject.Find("Car(Clone)"); //CAR//
    var drivingScript = theCar.GetComponent("Drivetrain"); //SPEED//
    
    // Rounds to the nearest integer, so 40.6 becomes 41 and can trigger the warning.
    Kmh = System.Convert.ToInt32(GetMember(drivingScript, "MagnVel"));
    
    if (Kmh > 40 && DirectColl) {theGuiObject.enabled = true;} 
    else {theGuiObject.enabled = false;}
    
    
 
    var waySign = GameObject.FindWithTag("CheckOfPoint"); //ARROW BACK ON TRACK//
		target = waySign.transform;
		transform.LookAt(target);
		}

 /// <summary>
 /// Field first, then a property of the same name, which must exist.
 /// </summary>
 static object GetMember(object target, string name) {
    var type = target.GetType();
    var field = type.GetField(name);
    if (field != null) {return field.GetValue(target);}
    return type.GetProperty(name).GetValue(target, null);
   }
 
 void OnTriggerEnter(Collider other) {

    if (other.gameObject.tag == "Reverse") {DirectColl = true;} //CHECKING//
   }
 
 void OnTriggerExit(Collider other) { 
 
   if (other.gameObject.tag == "Reverse") {DirectColl = false;} //CHECKING//
   }
}
