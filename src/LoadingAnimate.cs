using UnityEngine;
using DG.Tweening;

public class LoadingAnimate : MonoBehaviour {

	public Loading loading;
	public RectTransform car;
	void Start () {
        
	}

	// Update is called once per frame
	void Update () {
	
	}
}
