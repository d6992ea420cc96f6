/// <summary>
/// Stage 1's tilt check: while enabled it runs St03_Flip's check every frame, so its event fires
/// once, on the first tilt past the sensitivity.
/// </summary>
public class Flip : St03_Flip {
	void Update(){
		FlipCheck();
	}
}
