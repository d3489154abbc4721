using UnityEngine;

public class MoveSample : MonoBehaviour
{
	// Uses the iTween ShakePosition method to move the Sphere game object 10 units to the right then back to the original position continuously in a curve.
	// A short delay between each shake is added for effect.
	void Start(){
		iTween.ShakePosition(gameObject,iTween.Hash("islocal",true,"x",10,"easeType","easeInOutExpo","loopType","pingPong","delay",.1));
	}
}
