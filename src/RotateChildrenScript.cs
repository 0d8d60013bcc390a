/*
 * Gives each direct child an extra random Z rotation of 0 to 359 whole degrees, then logs the
 * count.
 */
using UnityEngine;

public class RotateChildrenScript : MonoBehaviour {
	
	public void RotateChildren () {
		
		int count = 0;
		
        foreach (Transform child in transform)
        {
			Vector3 newRot = new Vector3(0, 0, Random.Range(0,360));
            child.Rotate(newRot);
            count++;
        }
		
		Debug.Log("Random children Y rotation finished. "+count.ToString()+" objects rotated.");
	}
	
}
