// Stand-in for the NGUI widgets the scripts use (UIButton, UILabel, UISprite, TweenScale), not
// NGUI itself: they hold the values set and draw nothing.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class TweenScale : MonoBehaviour
{
}
