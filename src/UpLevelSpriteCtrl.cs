/*
 * Base for upgrade tiles: a sprite with a shadow, level pips, a price text, and a background whose
 * colour pulses between two greys forever. SetBgLight and SetBgNormal show and hide that
 * background by scale. SetImage and SetMoneyText blacken the image or show "n/a" when the current
 * car is locked. Subclasses override Fresh to redraw.
 */
using UnityEngine;
using Holoville.HOTween;
public class UpLevelSpriteCtrl : MonoBehaviour {
	public tk2dSprite[] levelSprites;
	public EasyFontTextMesh moneyText;
	public tk2dSprite image;
	public tk2dSprite imageShadow;
	public tk2dSlicedSprite bg;
	
	public void Awake()
	{
		bg.color=ReturnColor(54,60,62,100);
		HOTween.To(bg,0.5f,new TweenParms().Prop("color",ReturnColor(100,110,112,100)).Loops(-1,LoopType.YoyoInverse));
	}
	
	public void SetBgLight()
	{
		bg.scale=new Vector3(1,1,1);
	}
	
	public void SetBgNormal(){
		bg.scale=new Vector3(0,0,0);
	}
	
	public void SetImage(tk2dSpriteCollectionData data,string spriteName,float size=5)
	{
		if(Main.GetSingle().carselect.nowCar.isUnlock)
		{
			image.color=new Color(1,1,1,1);
		}else{
			image.color=new Color(0f,0f,0f,1f);
		}
		image.SetSprite(data,spriteName);
		imageShadow.SetSprite(data,spriteName);
		// Only shrinks: a sprite with untrimmed width 8 and size 4 gets scale 0.5, while narrower
		// sprites keep their current scale.
		if(size<image.CurrentSprite.GetUntrimmedBounds().size.x)
		{
			image.transform.localScale=new Vector3(size/image.CurrentSprite.GetUntrimmedBounds().size.x,size/image.CurrentSprite.GetUntrimmedBounds().size.x,1);
			imageShadow.transform.localScale=new Vector3(size/image.CurrentSprite.GetUntrimmedBounds().size.x,size/image.CurrentSprite.GetUntrimmedBounds().size.x,1);
		}
	}
	public void SetLevel(int level)
	{
		for(int i=0;i<levelSprites.Length;i++){
			// Pips 0 through level turn white and the rest black, so -1 darkens them all.
			if(i<=level){
				levelSprites[i].color=new Color(1,1,1,1);
			}else{
				levelSprites[i].color=new Color(0,0,0,1);
			}
		}
	}
	
	public void SetMoneyText(string str)
	{
		if(Main.GetSingle().carselect.nowCar.isUnlock)
		{
			moneyText.Text=str;
		}else{
			moneyText.Text="n/a";
		}
	}
	
	public Color ReturnColor(int r,int g,int b,int a)
	{
		// Converts 0-255 channel values to 0-1, so an alpha of 100 becomes about 0.39.
		return new Color(r/255.0f,g/255.0f,b/255.0f,a/255.0f);
	}
	
	public virtual void Fresh(){
		
	}
}
