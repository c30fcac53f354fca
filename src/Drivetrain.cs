using UnityEngine;

public class Drivetrain : MonoBehaviour { //THE CAR'S DRIVE, FROM GO//

    public bool CanGO = false;
    public float MagnVel; //KM/H//
    public float acceleration = 30; //KM/H PER SECOND//

    void Update () {
       if (CanGO)
       { MagnVel = Math.Max(0, MagnVel + Input.GetAxis("Vertical") * acceleration * Time.deltaTime); }
    }
}
