using UnityEngine;

	public class RotateSample : MonoBehaviour
	{
		//Uses the iTween RotateBy method to rotate the Sphere game object back and forth by 1/4 turn continuously in a curve.
		//A short delay between each rotation is added for effect.
		void Start(){
			iTween.RotateBy(gameObject,iTween.Hash("x",.25,"easeType","easeInOutBack","loopType","pingPong","delay",.4));
		}
	}
