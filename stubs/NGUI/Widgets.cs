// Stand-in for the NGUI widgets plug-in: scripts that only hold the values the game sets and reads.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public float alpha = 1;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;
}

public class UITexture : MonoBehaviour
{
    public Texture2D mainTexture;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public class UISlider : MonoBehaviour
{
    public float value;
}
