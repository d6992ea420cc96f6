/*
 * Fires flip_event once, the first time FlipCheck sees device y acceleration exceed sensitivity;
 * flip_clear then blocks further checks.
 */
using UnityEngine;

public class St03_Flip : MonoBehaviour {
	float katamuki_y;
	public float sensitivity;
	public bool flip_clear{
		get;set;
	}
	//イベント
	[SerializeField] UnityEngine.Events.UnityEvent flip_event;

	public void FlipCheck () {
		if (!flip_clear) {
			katamuki_y = Input.acceleration.y;
			if (sensitivity < katamuki_y) {
				flip_clear = true;
				flip_event.Invoke();
			}
		}
	}
}
