// Stand-in for the ad banner control: it keeps whether the rectangle ad is asked for and shows no ad.
using UnityEngine;

public class AdControl : MonoBehaviour
{
	public bool rectangle_visible;

	public void RectangleShow()
	{
		rectangle_visible = true;
	}

	public void RectangleHide()
	{
		rectangle_visible = false;
	}
}
