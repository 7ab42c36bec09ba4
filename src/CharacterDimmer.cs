/*
 * Fades a group of sprites between white and half grey when ToggleDim is called. The context-menu
 * methods set the colour at once.
 */
using UnityEngine;

public class CharacterDimmer : MonoBehaviour {

	public SpriteRenderer[] sprites;

	private float time;
	private Color targetColor = Color.white;
	private Color mainColor = Color.white;

	public void ToggleDim(bool mode)
	{
		if(!mode)
			targetColor = Color.white;
		else if(mode)
			targetColor = new Color(0.5f,0.5f,0.5f,1);

		time = 0;
	}

	void Update()
	{
		if(time < 1)
			time += Time.deltaTime;
		else
			time = 1;

		// Lerping from the already-moved colour with a factor that climbs to 1 eases in and lands
		// exactly on the target. The last sprite stands in for all of them when checking if the
		// fade is done.
		if(sprites[sprites.Length-1].color != targetColor) {
			mainColor = Color.Lerp(mainColor, targetColor, time);
			for(int i=0; i<sprites.Length; i++)
				sprites[i].color = mainColor;
		}
	}

	[ContextMenu("Test Dim On")]
	public void InstantDimOn()
	{
		for(int i=0; i<sprites.Length; i++)
			sprites[i].color = new Color(0.5f,0.5f,0.5f,1);
	}

	[ContextMenu("Test Dim Off")]
	public void InstantDimOff()
	{
		for(int i=0; i<sprites.Length; i++)
			sprites[i].color = Color.white;
	}
}
