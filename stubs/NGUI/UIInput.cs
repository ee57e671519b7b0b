// Stands in for NGUI's UIInput: an input field holding the typed text and showing it on its label; Enter submits it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum KeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress,
	}

	public UILabel label;
	public int maxChars = 0;
	public KeyboardType type = KeyboardType.Default;

	/// <summary>
	/// Event receiver that is sent functionName with the text when Enter is pressed (this object when none is set).
	/// </summary>
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	string mText = "";
	string mDefaultText = "";
	bool mInit = false;

	// The label shows the default text until something is typed; that text is read off the label the first time.
	// A blank placeholder's field wakes before its screen gives it its label (SellBox takes the input, then adds
	// label_input under it) and makes one on itself for want of any; the screen's label under it, once there, is its label.
	void Init()
	{
		if (label != null && label.gameObject == gameObject)
			foreach (UILabel l in GetComponentsInChildren<UILabel>(true))
				if (l.gameObject != gameObject) { label = l; break; }
		if (mInit) return;
		mInit = true;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null) mDefaultText = label.text;
	}

	void Awake()
	{
		Init();
	}

	public string defaultText
	{
		get { Init(); return mDefaultText; }
		set
		{
			Init();
			if (label != null && label.text == mDefaultText) label.text = value;
			mDefaultText = value;
		}
	}

	public string text
	{
		get { Init(); return mText; }
		set
		{
			Init();
			mText = (value != null) ? value : "";
			if (label != null) label.text = string.IsNullOrEmpty(mText) ? mDefaultText : mText;
		}
	}

	/// <summary>
	/// Enter pressed in the field, as NGUI handles it: functionName sent to the event receiver.
	/// </summary>
	public void Submit()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		eventReceiver.SendMessage(functionName, text, SendMessageOptions.DontRequireReceiver);
	}
}
