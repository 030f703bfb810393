/*
 * Shows the loading text, then loads scene 1 once after four seconds. The text survives the scene
 * change and is destroyed once scene 1 has loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLoader : MonoBehaviour
{
	float timer01;
	
	public TextMesh loadingTextMesh;
	public TextMesh timerTextMesh;
	
	public void Start()
	{ 
		// makes the object not be destroyed automatically when loading a new scene.
		DontDestroyOnLoad(loadingTextMesh.gameObject);
		loadingTextMesh.gameObject.SetActive(true);
		
		timerTextMesh.gameObject.SetActive(true); 
	}
	
	public void Update()
	{ 
		if(timer01 >= 0) 
			timer01 += Time.deltaTime;
		
		if(timer01 >= 4.0f)
		{
			// Setting the timer to -1 stops it counting, so the level load fires only once.
			timer01 = -1;
			Application.LoadLevel(1);
		}
	}
	
	public void OnLevelWasLoaded(int level)
	{
        if(level == 1)
        {
			loadingTextMesh.gameObject.SetActive(false);
			Destroy(loadingTextMesh.gameObject);
        }
	}
}
