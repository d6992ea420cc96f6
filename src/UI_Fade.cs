using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the alpha of the sprite on this object from one value to another.
/// </summary>
public class UI_Fade : MonoBehaviour {
	UIBasicSprite sprite;

	public void Init(){
		sprite = GetComponent<UIBasicSprite>();
	}

	public IEnumerator FadeIn(float time, float from, float to){
		return Fade(time, from, to);
	}

	public IEnumerator FadeOut(float time, float from, float to){
		return Fade(time, from, to);
	}

	/// <summary>
	/// The alpha moves linearly over time seconds and ends exactly at to.
	/// </summary>
	IEnumerator Fade(float time, float from, float to){
		for(float t = 0f; t < time; t += Time.deltaTime){
			SetAlpha(from + (to - from) * (t / time));
			yield return null;
		}
		SetAlpha(to);
	}

	void SetAlpha(float alpha){
		Color c = sprite.color;
		c.a = alpha;
		sprite.color = c;
	}
}
