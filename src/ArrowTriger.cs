/*
 * Shows the guide arrow while the player is inside this trigger, and hides it together with the
 * exit object when the player leaves; ChangeTargetToExit points the arrow at the exit and reveals
 * the exit.
 */
using UnityEngine;

public class ArrowTriger : MonoBehaviour {

	public  GameObject arrow;

    private Arrow arrowComponent;
    
	public  GameObject exit;

	public bool hasShowTip = false;

    /// <summary>
    /// Looks up the Arrow component on first access and caches it, so arrow must be assigned before
    /// it is used.
    /// </summary>
    public Arrow GetArrowComponent
    {
        get
        {
            if(arrowComponent == null)
            {
                arrowComponent = arrow.GetComponent<Arrow>();
            }
            return arrowComponent;
        }
    }
	void Start () {
		
	}

    public void ChangeTargetToExit()
    {
        GetArrowComponent.target = exit.transform;
            exit.SetActive(true);
    }
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag=="Player"){
			if(!hasShowTip) {
				hasShowTip = true;
			}
			arrow.SetActive(false);
			exit.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			arrow.SetActive(true);
		}
	}
	
}
