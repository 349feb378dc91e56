using UnityEngine; 
using DG.Tweening; 

public class Basics : MonoBehaviour
{ 
	public Transform cubeA;
	public Transform cubeB;
	
	void Start()
	{ 
		// Recycling off, safe mode on, only errors logged.
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly); 
		
		// Move cubeA by (-2, 2, 0) relative to its position and loop back and forth infinitely with default ease 
		cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
		
		// Same as above but with a tween created from DOTween directly 
		DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2, 2, 0), 
			1).SetRelative().SetLoops(-1, LoopType.Yoyo);
	} 
}
