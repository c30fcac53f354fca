using UnityEngine;

public class CheckOfPoint : MonoBehaviour { //CHECKED ONCE THE CAR DRIVES THROUGH//

    /// <summary>
    /// ANY COLLIDER ENTERING MARKS IT; OTHER IS NOT LOOKED AT.
    /// </summary>
    void OnTriggerEnter( Collider other ){
       gameObject.tag = "Checked";
    }
}
