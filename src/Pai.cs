/*
 * Pulses this renderer's own material colour to half grey and back, 0.8 s each way with an ease,
 * and draws a red gizmo sphere of radius 5.
 */
using UnityEngine;
using DG.Tweening;
public class Pai : MonoBehaviour {
    public Material mat;
    // Use this for initialization
    void Start() {
        mat = GetComponent<Renderer>().material;
        
        mat.DOColor(Color.white * 0.5f, 0.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }
		// Update is called once per frame
    void Update() {
	
	}
    private static bool show = true;

    void OnDrawGizmos()
    {
        if(show)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(this.transform.position, 5f);
        }
    }
}
