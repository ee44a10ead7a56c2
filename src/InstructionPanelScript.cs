using UnityEngine;

/// <summary>
/// Simple demonstration script that creates a typewriter effect on the specified label.
/// </summary>

[AddComponentMenu("NGUI/Examples/Typewriter Effect")]
[RequireComponent(typeof(UILabel))]
public class InstructionPanelScript : MonoBehaviour
{
	/// <summary>
	/// Optional typing sound effect.
	/// </summary>
	
	public AudioClip typeSound;

	UILabel mLabel;
	string mText;
	int mOffset = 0;
	float mNextChar = 0f;
	string instructionText;
	public int charsPerSecond = 30;
	bool shouldCallCompleteInstructionMethod;
	
	/// <summary>
	/// Hiding the label and nulling the reference makes Update fetch and re-enable it on its next
	/// frame.
	/// </summary>
	void OnEnable(){
		mLabel = GetComponent<UILabel>();
		mLabel.enabled=false;
		mLabel = null;
	}
	
	void Start(){

	}
	
	
	
	void didFinishDisplayingInstructions(){
		GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
		if(arrow && arrow.name == "TutorialArrow(Clone)")
			iTween.ScaleBy(arrow, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 0.5f, "time", 1f, "loopType", "loop"));
		shouldCallCompleteInstructionMethod=false;
		Debug.Log("FinishTypewriter----------->>>>>>>>>>");
		float delay = 3;
		Invoke("clearInstructionPanel",delay);
	}


	//typewriter code
	
	void Update ()
	{
		// Runs on the first Update after OnEnable, which leaves mLabel null.
		if (mLabel == null) 
		{ 
			mLabel = GetComponent<UILabel>();
			mLabel.enabled=true;
			mLabel.symbolStyle = UIFont.SymbolStyle.None;
			Vector2 size = mLabel.cachedTransform.localScale;

			// Ironically the maxW value is not the maximum, it's the enforced width
			mLabel.font.WrapText(mLabel.text, out mText,
				mLabel.lineWidth / size.x,
				mLabel.lineHeight / size.y,
				mLabel.maxLineCount, false, UIFont.SymbolStyle.None);
		}

		if (mOffset < mText.Length && mNextChar <= Time.time)
		{
			// Clamped to at least 1 so the delay below never divides by zero.
			charsPerSecond = Mathf.Max(1, charsPerSecond);
			float delay = 1f / charsPerSecond;

			// Periods, commas and exclamation marks should delay more than regular characters
			char c = mText[mOffset];
			// At 30 characters per second a normal character waits about 0.033 s and punctuation
			// about 0.133 s.
			if (c == '.' || c == ',' || c == '!' || c == '?') delay *= 4f;

			string val = mText.Substring(0, ++mOffset);

			// BBCode should not be displayed, so it's skipped over instantaneously
			if (c == '[')
			{
				// A tag is revealed at once, up to 20 extra characters, until its closing bracket
				// is in the shown text.
				for (int i = 0; i < 20; ++i)
				{
					val = mText.Substring(0, ++mOffset);
					int closingBracket = val.IndexOf(']', mOffset - 1);
			
					if (closingBracket != -1) break;
				}
			}
			// Symbols should also be skipped instantaneously
			else if (c == '\\')
			{
				val = mText.Substring(0, ++mOffset);
			}

			mLabel.text = val;

			// Play this character's sound, if any
			if (typeSound != null) audio.PlayOneShot(typeSound);

			// The next character should have a slight delay
			mNextChar = Time.time + delay;
		}
	}
		
	public void displayInstruction(string newInstruction){
		// The panel slides into view over 1 second; the text starts after that same 1 second so
		// typing begins once the panel has arrived.
		iTween.MoveTo(GameObject.FindGameObjectWithTag("InstructionPanel"),iTween.Hash("y", 253.0001f, "time", 1,"islocal",true));
		Invoke("displayInstructionText",1);
		instructionText=newInstruction;
	}
	
	void displayInstructionText(){
	    if (mLabel)
	    {
	        Debug.Log("display instructions -=====");
	        mOffset = 0;
	        mNextChar = 0;
	        mText = instructionText;
	        // Integer division: 100 characters at 30 per second gives 3 + 2 = 5 seconds before the
	        // finish callback, ignoring punctuation pauses.
	        Invoke("didFinishDisplayingInstructions", (instructionText.Length / charsPerSecond + 2));
	    }
	}
	
	/// <summary>
	/// Runs 3 seconds after typing finishes, removing the arrow and sliding the panel back out of
	/// view.
	/// </summary>
	void clearInstructionPanel(){
		GameObject arrow = GameObject.FindGameObjectWithTag("InstructionArrow");
		if(arrow){
			Destroy(arrow);
		}
		mOffset = 0;
		mNextChar = 0;
		mText = string.Empty;
		mLabel.text = string.Empty;
		iTween.MoveTo(GameObject.FindGameObjectWithTag("InstructionPanel"),iTween.Hash("y", 433.6059f, "time", 1,"islocal",true));
	}
}
