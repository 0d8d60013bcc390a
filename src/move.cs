/*
 * Spins the object about y at 20 degrees per second and cycles a light between intens and 0.1.
 * Ambient intensity and skybox tint follow the light.
 */
using UnityEngine;

public class move : MonoBehaviour {
	public Light dl;
	bool bGettingDark = true;

	public bool rot = true;
	public bool lig = true;
	public float intens = 2;

	void Update () {
		if(rot)
			transform.Rotate(new Vector3(0,20*Time.deltaTime,0));
		
		if(lig) {
			if (bGettingDark) {			
				// Dimming slows as the light darkens. At intensity 1 or above it drops 0.1 per
				// second, and near 0 about 0.02 per second.
				dl.intensity -= .1f*Time.deltaTime*Mathf.Lerp(.2f,1f,dl.intensity/1);
				RenderSettings.ambientIntensity = dl.intensity/intens;
				float ambCol = Mathf.Lerp(.05f,1,RenderSettings.ambientIntensity);
				RenderSettings.skybox.SetColor("_Tint", new Color(ambCol,ambCol,ambCol));
				if(dl.intensity <= 0.1f){
					dl.intensity = 0.1f;
					bGettingDark = false;
				}
				
			}
			else {
				// Brightening runs at a steady 0.1 per second until intens is reached, then
				// dimming starts again.
				dl.intensity +=.1f*Time.deltaTime;
				RenderSettings.ambientIntensity = dl.intensity/intens;
				float ambCol = Mathf.Lerp(.05f,1,RenderSettings.ambientIntensity);
				RenderSettings.skybox.SetColor("_Tint", new Color(ambCol,ambCol,ambCol));
				if(dl.intensity >= intens){
					dl.intensity = intens;
					bGettingDark = true;
				}
			}
		}
	}
}
