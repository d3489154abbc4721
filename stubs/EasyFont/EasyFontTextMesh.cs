// Stand-in for the EasyFont text asset: a text mesh whose Text is kept; drawing it is renderer work.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text = "";
}
