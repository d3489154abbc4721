// Stand-in for the NGUI asset: the button colour base (NGUI sends OnClick) and the texture widget.
using UnityEngine;

public class UIButtonColor : MonoBehaviour { }

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}
