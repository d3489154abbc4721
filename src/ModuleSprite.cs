using UnityEngine;

/// <summary>
/// An entry of a tile's board: one part or level. Its outline shows whether it is locked, owned, fitted or
/// affordable.
/// </summary>
public class ModuleSprite : UpLevelSpriteCtrl {
	public tk2dButton cancelButton;
	public EasyFontTextMesh infoText;
	public EasyFontTextMesh lockMoneyText;
	public EasyFontTextMesh titleText;
	public EasyFontTextMesh needMoneyText;
	public Transform uptran;
	public Transform lockTran;
	public tk2dSlicedSprite outline;

	public void SetLock()
	{
		lockTran.localScale = new Vector3(1,1,1);
		outline.color = ReturnColor(54,60,62,255);
	}

	public void SetNoActive(bool light)
	{
		lockTran.localScale = new Vector3(0,0,0);
		outline.color = light ? ReturnColor(255,210,0,255) : ReturnColor(54,60,62,255);
	}

	public void SetActive(bool active)
	{
		lockTran.localScale = new Vector3(0,0,0);
		outline.color = active ? ReturnColor(0,200,60,255) : ReturnColor(54,60,62,255);
	}

	public void SetOutLineLightColor()
	{
		outline.color = ReturnColor(255,210,0,255);
	}
}
