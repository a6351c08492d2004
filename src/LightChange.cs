/*
 * Cycles the attached Light through red, green and blue, 0.5 s each, forever; Yoyo looping plays
 * the sequence backwards on every second pass.
 */
using UnityEngine;
using DG.Tweening;
public class LightChange : MonoBehaviour {

    private Light slight;
    void Start()
    {
        slight = GetComponent<Light>();
        DG.Tweening.Sequence mySequence = DOTween.Sequence();

        mySequence.Append(slight.DOColor(Color.red, 0.5f));
        mySequence.Append(slight.DOColor(Color.green, 0.5f));
        mySequence.Append(slight.DOColor(Color.blue, 0.5f));
        mySequence.SetLoops(-1, LoopType.Yoyo );
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
