using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// The parts of a scene that GameManager drives, wired by the scene.
/// </summary>
[Serializable]
public class UIParts {
	public UI_Fade fade;
	public ToolParts tool = new ToolParts();
	public TextParts text = new TextParts();
	public CharaParts chara = new CharaParts();

	/// <summary>
	/// Readies the fade, hides the tool bars until ToolbarFade shows them and loads the scene's
	/// texts.
	/// </summary>
	public void InitUI(){
		fade.Init();
		foreach(var bar in tool.All){ bar.obj.SetActive(false); }
		text.Load(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}

[Serializable]
public class ToolBar {
	public GameObject obj;
}

[Serializable]
public class ToolParts {
	public ToolBar top = new ToolBar();
	public ToolBar bottom = new ToolBar();
	public ToolBar move = new ToolBar();
	public ToolBar action = new ToolBar();

	public ToolBar[] All { get { return new ToolBar[]{ top, bottom, move, action }; } }
}

[Serializable]
public class CharaParts {
	public SpriteRenderer[] setting = new SpriteRenderer[0];
}

/// <summary>
/// The text box. A text set maps a key to its entries; an entry is one or more lines.
/// </summary>
[Serializable]
public class TextParts {
	/// <summary>
	/// The tag of the line last tapped past, "" for a line with no tag.
	/// </summary>
	public string text_gimmic = string.Empty;
	public Dictionary<string, List<List<TextParameter>>> sets = new Dictionary<string, List<List<TextParameter>>>();
	public List<List<TextParameter>> hints = new List<List<TextParameter>>();

	public string key { get; private set; }
	public int entry { get; private set; }
	public int line { get; private set; }
	List<TextParameter> lines;

	/// <summary>
	/// The line on show, or null when the text box is closed.
	/// </summary>
	public TextParameter Current { get { return lines == null ? null : lines[line]; } }

	public void Load(string scene){
		sets = Read(scene);
	}

	public void Show(string set_key, int num){
		List<List<TextParameter>> set;
		if(!sets.TryGetValue(set_key, out set) || num >= set.Count || set[num] == null){
			Debug.LogWarning("no text " + set_key + " " + num);
			return;
		}
		key = set_key;
		entry = num;
		line = 0;
		lines = set[num];
	}

	/// <summary>
	/// Moves past the line on show: its tag goes to text_gimmic, then the next line shows, or the
	/// box closes after the last.
	/// </summary>
	public void Next(){
		if(lines == null){ text_gimmic = string.Empty; return; }
		var tags = Current.tags;
		text_gimmic = tags != null && tags.Count > 0 ? tags[0].tag_code : string.Empty;
		if(line < lines.Count - 1){ line++; }else{ Close(); }
	}

	public void Close(){
		lines = null;
	}

	/// <summary>
	/// Reads Texts/&lt;scene&gt;.txt, shipped inside the game: "Key N | text | tag" a line, where
	/// lines with the same key and number make one entry.
	/// </summary>
	public static Dictionary<string, List<List<TextParameter>>> Read(string scene){
		var result = new Dictionary<string, List<List<TextParameter>>>();
		var stream = typeof(TextParts).Assembly.GetManifestResourceStream("Texts." + scene + ".txt");
		if(stream == null){ return result; }
		using(var reader = new StreamReader(stream)){
			string row;
			while((row = reader.ReadLine()) != null){
				if(row.Trim().Length == 0 || row.StartsWith("#")){ continue; }
				var cols = row.Split('|').Select(c => c.Trim()).ToArray();
				var head = cols[0].Split(' ');
				int num = int.Parse(head[1]);
				var param = new TextParameter{ text = cols[1], tags = new List<TextTag>() };
				if(cols.Length > 2 && cols[2] != ""){ param.tags.Add(new TextTag{ tag_code = cols[2] }); }
				List<List<TextParameter>> set;
				if(!result.TryGetValue(head[0], out set)){ result[head[0]] = set = new List<List<TextParameter>>(); }
				while(set.Count <= num){ set.Add(null); }
				if(set[num] == null){ set[num] = new List<TextParameter>(); }
				set[num].Add(param);
			}
		}
		return result;
	}
}

[Serializable]
public class ItemParts {
	/// <summary>
	/// The items held, in the order they were got.
	/// </summary>
	public List<string> item_state = new List<string>();

	public void InitItem(){
		item_state = new List<string>();
	}
}

/// <summary>
/// The location screens. blocker stops taps and the back button until the scene is ready.
/// </summary>
[Serializable]
public class ScreenParts {
	public GameObject[] locations = new GameObject[0];
	public GameObject blocker;
	public GameObject move_town;
	public GameObject move_church;
	public bool bathroom_lock;
	public bool church_lock;
	public int now_location { get; set; }

	public void InitScreen(){
		foreach(var loc in locations){ loc.SetActive(false); }
		blocker.SetActive(false);
		move_town.SetActive(false);
		move_church.SetActive(false);
		bathroom_lock = false;
		church_lock = false;
	}
}

/// <summary>
/// The close-up views shown over the locations, stacked: now_up is the top one. Each *_open pair
/// is [0] the open view, [1] the closed one.
/// </summary>
[Serializable]
public class UpscreenParts {
	public GameObject[] views = new GameObject[0];
	public GameObject blocker;
	public GameObject[] sc00_shoebox_open = new GameObject[0];
	public GameObject[] sc01_shelf_01_open = new GameObject[0];
	public GameObject[] sc01_shelf_02_open = new GameObject[0];
	public GameObject[] sc03_garbage_open = new GameObject[0];
	public GameObject[] sc04_showcase_open = new GameObject[0];
	public GameObject[] sc05_toolbox_open = new GameObject[0];
	public GameObject[] sc07_coffin_open = new GameObject[0];

	public List<string> shown = new List<string>();
	public string now_up { get { return shown.Count == 0 ? string.Empty : shown[shown.Count - 1]; } }

	public IEnumerable<GameObject[]> Pairs {
		get {
			return new GameObject[][]{ sc00_shoebox_open, sc01_shelf_01_open, sc01_shelf_02_open, sc03_garbage_open,
				sc04_showcase_open, sc05_toolbox_open, sc07_coffin_open }.Where(p => p.Length == 2);
		}
	}

	public GameObject View(string name){
		return views.FirstOrDefault(v => v.name == name);
	}

	public void InitUpscreen(){
		foreach(var v in views){ v.SetActive(false); }
		foreach(var pair in Pairs){ pair[0].SetActive(false); pair[1].SetActive(true); }
		blocker.SetActive(false);
		shown.Clear();
	}
}

/// <summary>
/// Button locks: system_limiter for the scene-moving buttons, top_limiter for the top tool bar,
/// all_limiter for every button.
/// </summary>
[Serializable]
public class ButtonParts {
	public bool system_limiter;
	public bool top_limiter;
	public bool all_limiter;
	/// <summary>
	/// True from the start of a scene move until its load.
	/// </summary>
	public bool scene_moving;

	/// <summary>
	/// Locks the system buttons for t seconds, and on until a scene move under way has loaded.
	/// </summary>
	public IEnumerator SystemButtonLimiter(float t){
		system_limiter = true;
		yield return new WaitForSeconds(t);
		while(scene_moving){ yield return null; }
		system_limiter = false;
	}

	public void AllBtnLimiter(bool on){
		all_limiter = on;
	}
}

[Serializable]
public class ClearParts {
	/// <summary>
	/// Saves the current stage as cleared: ClearStageN, which the stage select reads.
	/// </summary>
	public void StageSave(){
		PlayerPrefs.SetInt("ClearStage" + GameEngine.stage_num, 1);
	}

	/// <summary>
	/// Reports the clear to the game server.
	/// </summary>
	public IEnumerator ServerSend(){
		yield return UnityWebRequest.Get(ServerExamination.BaseURL + "api/escape/clear.php?stage=" + GameEngine.stage_num).SendWebRequest();
	}
}
