using UnityEngine;
public class MotorMissionPoint : MonoBehaviour {

	#if UNITY_EDITOR

	void OnDrawGizmos() {
		DrawGizmos(false);
	}
	
	void OnDrawGizmosSelected() {
		DrawGizmos(true);
	}
	
	void DrawGizmos(bool selected) {
		
	}
	
	#endif
}
