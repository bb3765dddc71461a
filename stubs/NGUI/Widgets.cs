// Stand-in for NGUI: the widgets, panel, atlas and root the scripts set, holding what is set on them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Shader shader;
}

public class UIPanel : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
	public int minimumHeight;
	public int maximumHeight;
}
