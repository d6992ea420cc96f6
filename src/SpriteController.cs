using UnityEngine;

/// <summary>
/// Shows one sprite of its list on this object's SpriteRenderer.
/// </summary>
public class SpriteController : MonoBehaviour {
	[SerializeField] Sprite[] sprites;

	public void ChangeNum(int num){
		GetComponent<SpriteRenderer>().sprite = sprites[num];
	}
}
