/*
 * Places distance lines along the hill with a downward raycast that starts at "Jump Point" and
 * moves along +X by rayMove centimetres each frame. Each pair of consecutive hits on "bula"
 * objects adds half the gap between them to a running distance. When the distance reaches the next
 * linesToPlace value, a red or green line is spawned under "Lines". Old objects tagged "lines" are
 * destroyed first.
 */
using UnityEngine;
using System.Collections;

public class PlaceGrassScript : MonoBehaviour {
	
	public int[] linesToPlace;
	public int redLineIndex;
	public int rayMove;
	
	private float distance;
	private bool firstRay;
	private Vector3 lastTouch;
	private int currentLine;
	private Vector3 jumpStart;
	
	public IEnumerator routine;
	
	
	public IEnumerator PlaceGrass () {
		Debug.Log("Placing grass lines...");
		
		if(linesToPlace.Length == 0)
		{
			Debug.Log("Add lines to place.");
			yield break;
		}
		
		if(rayMove == 0)
		{
			Debug.Log("Add ray movement in [cm].");
			yield break;
		}
		
		//clear
		GameObject[] oldLines = GameObject.FindGameObjectsWithTag("lines");
        foreach (GameObject line in oldLines)
		{
            DestroyImmediate(line);
		}
		Debug.Log("Old lines deleted.");
		
		distance = 0;
		firstRay = true;
		currentLine = 0;
		
		jumpStart = GameObject.Find("Jump Point").transform.position;
		
		// Values are taken in order, so a value smaller than the one before it is placed at the
		// very next hit.
		while(currentLine < linesToPlace.Length)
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
						// The 0.5 halves each gap: hits 2 units apart add 1, which the log reports
						// as metres.
						distance += (lastTouch - hit.point).magnitude * 0.5f;
						lastTouch = hit.point;
						
						if(distance >= linesToPlace[currentLine])
						{
							// The index equal to redLineIndex loads grass_line_red; every other
							// index loads grass_line_green.
							GameObject newLine = Instantiate(Resources.Load("grass_line_"+((currentLine == redLineIndex) ? "red" : "green")),hit.point,Quaternion.Euler(Vector3.zero)) as GameObject;
							newLine.transform.parent = GameObject.Find ("Lines").transform;
							currentLine++;
							Debug.Log ("Line "+currentLine+" placed at "+distance.ToString("F3")+" m.");
							
						}
						
					}
				}
				
			}
			
			// rayMove is in centimetres, so 5 moves the ray 0.05 units per frame.
			jumpStart = jumpStart + new Vector3(rayMove*0.01f,0,0);
			yield return null;
		}
		
		Debug.Log ("All lines placed.");
		
	}
	
	public void DeleteGrass()
	{
		GameObject[] oldLines = GameObject.FindGameObjectsWithTag("lines");
        foreach (GameObject line in oldLines)
		{
            DestroyImmediate(line);
		}
		Debug.Log("Old lines deleted.");
	}
	
}
