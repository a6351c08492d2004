/*
 * Decides when a car has finished parking in this spot. While the center ParkTriger holds a
 * ParkCube, each frame checks the car's heading, fills a ParkInfo progress bar and adds the frame
 * time. After completeTime seconds it marks success once, sends ParkOK and posts the configured
 * notification. It then hides its effect and can deactivate itself.
 */
using UnityEngine;
using System;
public class ParkArea : MonoBehaviour {

    public ParkTriger[] Sides;
    public ParkTriger center;
    public float angle;
    public float time;
    public float progress;
    public bool succeed;
    [SerializeField]
    float targetSpeed;

    public ParkInfo bar;
    public bool setActiveFalse;

    public Transform effectTransfrom;
    public bool needDir=false;

   public  float completeTime=2;

   public string ParkCompleteSendMessge="ParkComplete";
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
       
        if (succeed)
            return;


        if (center.hitCount > 0 && !succeed)
        {
           
            // Uses horizontal speed only: y is dropped, so vertical motion does not count.
            Vector3 v = center.target.parent.GetComponent<Rigidbody>().velocity;
            v.y = 0;
            targetSpeed = v.magnitude;

                if (center.hitCount > 0 )
                {
                    
                    // Spots whose message contains Unload need the car within 20° of this spot's
                    // forward; otherwise the timer pauses without resetting.
                    if(Mathf.Abs(Vector3.Angle(transform.forward, center.target.forward))>20f && ParkCompleteSendMessge.Contains("Unload")){
                        return;
                    }
                    if (needDir)
                    {
						// With needDir set, angles above 45° pause the timer the same way.
						angle = Vector3.Angle(transform.forward, center.target.forward);
						if(angle > 45f){
							return;
						}
                    }
                    if (!bar)
                    {
                        bar = ((GameObject)GameObject.Instantiate(Resources.Load("ParkInfo"))).GetComponent<ParkInfo>();
                    }
                    time += Time.deltaTime;
                    // With the default completeTime of 2, success comes after 2 s of accumulated
                    // time in the spot.
                    if (time >= completeTime)
                    {
                        time = completeTime;
                        CarParkGameRule.single.cankdCamera = false;
                        Debug.Log("-----cankdCamera>>>"+CarParkGameRule.single.cankdCamera);
                      
                        succeed = true;
                        if (bar)
                            Destroy(bar.gameObject);
                        gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
                      
						
						NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
						TogleEffect(false);
                        if (setActiveFalse)
                        {
                            gameObject.SetActive(false);
                        }
                    }
                    bar.SetBar(progress);
                    
                    
                }
                else
                {
                    time = 0;
                }

            // With time 0.5 and completeTime 2 this gives 0.25, which the bar receives on the next
            // frame.
            progress = (time / completeTime);
        }
        else
        {
            // When the car leaves, only the bar is removed. time is kept, so re-entering resumes
            // from the same progress.
            if (bar)
            {
                Destroy(bar.gameObject);
            }
        }

     
	}
	
	public void TogleEffect(bool flag){
		// Looks up a child named effect on first use and does nothing if there is none.
		if (effectTransfrom == null) {
			effectTransfrom = transform.Find("effect");
		}
		if (effectTransfrom != null) {
			effectTransfrom.gameObject.SetActive (flag);
		}

	}

}
