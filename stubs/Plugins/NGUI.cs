// Stand-in for the NGUI widgets (asset-store plug-in, not on any registry): plain state, no drawing.
// A click is NGUI sending OnClick to the clicked object: the host does it with SendMessage("OnClick").
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 30;
}

public class UISprite : UIWidget {
	public string spriteName = "";
}

public class UI2DSprite : UIWidget {
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour { }

public class UIProgressBar : MonoBehaviour {
	[SerializeField] float progress = 1;
	// kept within 0..1
	public float value {
		get { return progress; }
		set { progress = value < 0 ? 0 : value > 1 ? 1 : value; }
	}
}

public class UISlider : UIProgressBar { }
