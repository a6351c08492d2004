/*
 * Key input drives riding: V fades this object towards DoRide and C towards DoUnRide, and both
 * play the Ride sound. Those methods set the car's VehicleController.isCanUse and post RideCar or
 * UnRideCar with this trigger stored under "RideCar". Trigger enter and exit set havePeople for
 * any collider.
 */
using UnityEngine;
using System.Collections;

public class GoUpTriger : MonoBehaviour {


    public GameObject car;
    public bool havePeople;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, gameObject, "DoRide", 0.5f);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide", 0.5f);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Ride");
        }
    }
    void DoUnRide()
    {
        Hashtable arr = new Hashtable();
        arr.Add("RideCar", this);
        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", arr);
    }
    void DoRide()
    {
        // In both methods isCanUse is set before the notification is posted, so observers already
        // see the new state.
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable arr = new Hashtable();
        arr.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", arr);
    }
    private void OnTriggerEnter(Collider other)
    {
        havePeople = true;
    }

    private void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
