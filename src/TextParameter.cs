/*
 * Serializable data for one line of text: speaker, situation, one of three positions (0 to 2),
 * colour and a list of tags.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TextParameter {
	public SelectCharacter character;
	public SelectSituation situation;
	[Range(0, 2)]
	public int text_position;
	[TextArea(3, 3)]
	public string text;
	public Color text_color = Color.white;
	public List<TextTag> tags;
}


[System.Serializable]
public class TextTag {
	public string target;
	[Tooltip("おぱんつ")]
	public string tag_code;

}
