/*
 * Loops two ping-pong tweens on a tutorial hint: the circle pulses to 2.5 scale, and the arrow
 * bobs up to y 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialTouchScript : MonoBehaviour
{
    public GameObject arrow;
    public GameObject circle;
    void Start()
    {
        iTween.ScaleTo(circle, iTween.Hash("x", 2.5f, "z", 2.5f, "time", 1.0f, "loopType", "pingPong"));
        iTween.MoveTo(arrow, iTween.Hash("y", 1.0f, "time", 0.5F, "loopType", "pingPong"));
    }

    void Update()
    {
    }
}
