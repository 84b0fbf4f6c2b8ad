using UnityEngine;

[AddComponentMenu("DemoTools/Animation Checker")]
public class AnimChecker : MonoBehaviour {
	public AnimationClip[] testAnims;

	public int index = 0;

	public WrapMode animWrapMode;

	private string info;
	private string repeatInfo;

	private bool toggleLoop = false;

	// Use this for initialization
	void Start () {
		index = 0;

		animation.wrapMode = animWrapMode;
		animation.Stop();

		info = "Tap to check";
		repeatInfo = string.Empty;

	}
	
	// Update is called once per frame
	void Update () {

		if(Input.touchCount > 0){

			// Only the first touch is read, and only on the frame it begins, so one finger press
			// plays one clip.
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Began){

				PlayTestAnims();

			}

		}
	}

	void PlayTestAnims(){

		// Wraps back to the first clip once every clip has played. The repeat note is set here and
		// never cleared, so it shows on every later tap.
		if(index >= testAnims.Length){ // if we crossed the last anim index
			repeatInfo = " >>Repeated<<"; // single time message
			index = 0;
		}
		
		// A null slot, an empty list or a missing Animation component skips playback, and index does
		// not advance, so the same null slot is hit again on the next tap.
		if(animation && index < testAnims.Length && testAnims[index] != null){

			animation.clip = testAnims[index];
			animation.Play(testAnims[index].name);

			index++; // going forward to play next anim in list testAnims

		}
		else{
			Debug.Log("Null ref error");
		}

		// Index has already advanced, so the number shown is one past the clip's slot. For
		// example, after playing testAnims[0] it shows "1 : name".
		info = index +" : "+ (animation && animation.clip ? animation.clip.name : "") + repeatInfo;

	}

	void OnGUI(){

		GUI.Label( new Rect(0, 0, Screen.width * 0.5f, Screen.height * 0.5f), info);

		// The button flips between Loop and Once, and the Inspector value set in Start is not
		// restored.
		if(GUI.Button( new Rect( Screen.width - 200, 0, 200, 50), "Toggle Loop: " + toggleLoop)){

			if(toggleLoop == false){ // if loop mode is false then on button pressed make it loop
				animation.wrapMode = WrapMode.Loop;
				toggleLoop = true;
			}
			else{ // if loop mode is true then on button pressed make it normal mode
				animation.wrapMode = WrapMode.Once;
				toggleLoop = false;
			}

		}
	}
	
}
