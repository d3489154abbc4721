using UnityEngine;

public class MiniGameCtrl : MonoBehaviour {
}
