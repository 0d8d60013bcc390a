/*
 * Turns a short drag on a UI element into a button click, so taps that move slightly still
 * register.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class dragClickFix : MonoBehaviour, IBeginDragHandler,IEndDragHandler {

	float startTime;
	Vector2 startPosition;
	#region IBeginDragHandler implementation
	public void OnBeginDrag (PointerEventData data)
	{
		startTime = Time.time;
		startPosition = data.position;
	}
	#endregion

	#region IEndDragHandler implementation
	public void OnEndDrag (PointerEventData data)
	{
		Vector2 endPosition = data.position;
		float distDif = Vector2.Distance (startPosition, endPosition);
		//Clicking Test / Duration between click and/or Distance between click start & end
		if (Time.time - startTime < 0.2f && distDif < 50) {
			GameObject hit = data.pointerCurrentRaycast.gameObject;
			UnityEngine.UI.Button btn = hit ? hit.GetComponentInParent<UnityEngine.UI.Button>() : null;
			if(btn) {
				btn.onClick.Invoke();
			}               
		}
	}
	#endregion
}
