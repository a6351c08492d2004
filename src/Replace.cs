/*
 * On Awake, swaps this object for a copy of replaceObj with the same position, rotation and
 * parent.
 */
using UnityEngine;

public class Replace : MonoBehaviour {

    public GameObject replaceObj;
	// Use this for initialization
	void Awake () {
        GameObject go = (GameObject)Instantiate(replaceObj, transform.position,transform.rotation);
        go.transform.parent = transform.parent;


        
        Destroy(gameObject);
	}
	

}
