using UnityEngine;

// a UIRoot adjuster adjusting height to make a constant width
[RequireComponent(typeof(UIRoot))]
public class UIRootAdjuster : MonoBehaviour
{
	public int manualHeight = 960;
	public int manualWidth = 640;

	// Use this for initialization
	void Start ()
	{
		int height = manualHeight;
		// Screen 1080x2340 gives 1497600/1036800 ≈ 1.444, so height 1386. Only taller-than-target
		// screens raise height.
		float ratio = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
		if (ratio > 1) {
			height = (int)(height * ratio);
		}

		UIRoot root = GetComponent<UIRoot> ();
		if (root.manualHeight != height) {
			root.manualHeight = height;
		}
		// don't go to the limit, or TweenPos may be out
		if (root.minimumHeight > 1) {
			root.minimumHeight = 1;
		}
		if (root.maximumHeight < int.MaxValue) {
			root.maximumHeight = int.MaxValue;
		}
	}

}
