/*
 * Uses the same stepped raycast walk as grass placement, but drops a mark prefab under "Marks"
 * every 5 distance units. It keeps stepping until the distance passes maxDistance, at a fixed 5 cm
 * per frame, after destroying old "marks" objects.
 */
using UnityEngine;
using System.Collections;

public class RecordCheckScript : MonoBehaviour {
	
	public int maxDistance;
	
	private int rayMove = 5;
	private float nextDistance;
	private float distance;
	private bool firstRay;
	private Vector3 lastTouch;
	private Vector3 jumpStart;
	
	public IEnumerator routine;
	
	
	public IEnumerator PlaceMarks () {
		Debug.Log("Placing marks...");
		
		//clear
		GameObject[] oldLines = GameObject.FindGameObjectsWithTag("marks");
        foreach (GameObject line in oldLines)
		{
            DestroyImmediate(line);
		}
		Debug.Log("Old marks deleted.");
		
		distance = 0;
		firstRay = true;
		
		// Because the first threshold is 0, the second "bula" hit always places mark0.
		nextDistance = 0;
		
		jumpStart = GameObject.Find("Jump Point").transform.position;
		
		// With maxDistance 100, stepping goes on until the distance passes 100, so with small
		// steps mark100 is the last mark.
		while(distance <= maxDistance)
        {
			RaycastHit hit;
			
			if(Physics.Raycast(jumpStart,-Vector3.up,out hit, 1000))
			{
				if(hit.transform.tag == "bula")
				{
					if(firstRay)
					{
						lastTouch = hit.point;
						firstRay = false;
					}
					else
					{
						distance += (lastTouch - hit.point).magnitude * 0.5f;
						lastTouch = hit.point;
						
						if(distance >= nextDistance)
						{
							GameObject newLine = Instantiate(Resources.Load("mark"),hit.point,Quaternion.Euler(Vector3.zero)) as GameObject;
							newLine.transform.parent = GameObject.Find ("Marks").transform;
							// Names follow the threshold rather than the measured distance: mark0,
							// mark5, mark10.
							newLine.name = "mark"+nextDistance.ToString();
							nextDistance += 5;
							Debug.Log ("Mark placed at "+distance.ToString("F3")+" m.");
							
						}
						
					}
				}
				
			}
			
			jumpStart = jumpStart + new Vector3(rayMove*0.01f,0,0);
			yield return null;
		}
		
		Debug.Log ("All marks placed.");
		
	}
	
	public void DeleteMarks()
	{
		GameObject[] oldLines = GameObject.FindGameObjectsWithTag("marks");
        foreach (GameObject line in oldLines)
		{
            DestroyImmediate(line);
		}
		Debug.Log("Old marks deleted.");
	}
	
}
