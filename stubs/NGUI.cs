// Stand-in for the NGUI controls the scripts use, which can't be had here: each keeps its value; a
// label is shown or hidden by enabled.

using UnityEngine;

public class UIPopupList : MonoBehaviour {
	public string value;
}

public class UIToggle : MonoBehaviour {
	public bool value;
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class TweenScale : MonoBehaviour {
	// Whether the tween has played forward since its last reset.
	public bool playedForward;

	public void PlayForward()
	{
		playedForward = true;
	}

	public void ResetToBeginning()
	{
		playedForward = false;
	}
}
