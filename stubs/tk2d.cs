// A stand-in for 2D Toolkit: its components hold what is set; nothing is drawn.
using UnityEngine;

public class tk2dUIColorUpDown : MonoBehaviour
{
	public Color UpColor, downColor;
}

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
}

public class tk2dSlicedSprite : tk2dSprite
{
}

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dUIItem : MonoBehaviour
{
}
