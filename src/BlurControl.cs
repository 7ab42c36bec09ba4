/*
 * Raises or lowers the material's _blurSizeXY while the Up or Down button is held, keeps it
 * between 0 and 20, and shows the current value on screen.
 */
using UnityEngine;

public class BlurControl : MonoBehaviour {
	float value;

	// Use this for initialization
	void Start () 
	{
		value = 0;
		transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetButton("Up"))
		{
			// The value rises by one unit per second held, so going from 0 to the cap of 20 takes
			// 20 seconds.
			value += Time.deltaTime;
			
			if (value>20)
			{
				value = 20;
			}
			transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
		}
		
		else if (Input.GetButton("Down"))
		{
			value -= Time.deltaTime;
			value = value % 20;
			
			if (value<0)
			{
				value = 0;
			}
			transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);		
		}
	}
	
	void OnGUI() 
	{
		GUI.TextArea(new Rect(10, 10, 200, 50), "Press the 'Up' and 'Down' arrows \nto interact with the blur plane\nCurrent value: " + value);
	}
}
