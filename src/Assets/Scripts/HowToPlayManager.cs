/*
 * Shows how-to panels one at a time, driven by LoopHandler.howToTextsNeededList, whose entries are
 * 0, 1 or 2. Awake scales the panels for the screen aspect ratio, and LoadInGameAssets and
 * UnloadInGameAssets set and clear their textures while how-to is enabled. Init activates the
 * first panel whose entry is 1. Clear marks that panel as 2, saves it to PlayerPrefs, and reports
 * whether any 0 or 1 entries remain, turning how-to off once none do. howToTransformList is
 * indexed in parallel with that list.
 */
using UnityEngine;
using System;

[Serializable]
public class HowToPlayManager : MonoBehaviour {
	
	public int currentHowToID = -1;
	
	public Transform[] howToTransformList;
	
	public MeshRenderer[] bgRendererList;
	
	public MeshRenderer element01Renderer;
	public MeshRenderer element02Renderer;
	public MeshRenderer element03Renderer;
	public MeshRenderer element04Renderer;
	public MeshRenderer element05Renderer;
	public MeshRenderer element06Renderer;
	public MeshRenderer element07Renderer;
	public MeshRenderer element08Renderer;
	public MeshRenderer element09Renderer;
	public MeshRenderer element10Renderer;
	public MeshRenderer element11Renderer;
	public MeshRenderer element12Renderer;
	public MeshRenderer element13Renderer;
	public MeshRenderer element14Renderer;
	
	public void Awake(){
		
		// The scale is this ratio relative to 2/3, so a ratio of 2/3 gives 1 before tuning.
		float deviceAR = LoopHandler.yHeight / LoopHandler.xWidth;
		
		float localScaleF = deviceAR / (2f/3f);
		float tunningF = 1f;
		
		// This is a per-aspect trim, and an unlisted aspect keeps 1. For example, a ratio of 0.75
		// with SCREEN_AR_4_3 gives 0.75/(2/3) = 1.125, times 0.9 = 1.0125.
		if( LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2 )
			tunningF = 1f;
		else if( LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3 )
			tunningF = 0.9f;
		else if( LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10 )
			tunningF = 0.97f;
		else if( LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3 )
			tunningF = 0.95f;
		else if( LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B )
			tunningF = 0.945f;
		else if( LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9 )
			tunningF = 0.935f;
		
		localScaleF *= tunningF;
		foreach( Transform element in howToTransformList )
			element.localScale = new Vector3( 1 * localScaleF, 1 * localScaleF, 1 * localScaleF );
	}
	
	public void LoadInGameAssets () {
		
		int i=0;
		
		bool triggerAssetLoad = false;
		// Textures are loaded only when some entry is still 0, so a list of only 1s and 2s loads
		// nothing.
		for( i=0; i<LoopHandler.howToTextsNeededList.Length; ++i ){
			if( LoopHandler.howToTextsNeededList[i] == 0 ){
				triggerAssetLoad = true;
				break;
			}
		}
		
		if( LoopHandler.enableHowToPlay == 1 ){
			if( triggerAssetLoad ){
				
				element01Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UI_VCShoot");
				element02Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UI_VCJump");
				element03Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow");
				element04Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Star");
				element05Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Magnet");
				// This reuses element03's texture rather than loading it again.
				element06Renderer.material.mainTexture = element03Renderer.material.mainTexture;
				element07Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_DinoCrystal");
				element08Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Armor");
				element09Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Meteor");
				element10Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_RockAxe");
				element11Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_Boomerang");
				element12Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_RockSpear");
				element13Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_ExpTorch");
				element14Renderer.material.mainTexture = (Texture)Resources.Load("Textures/UserInterface/UIIcons_RollingStone");
				
				Texture2D bgUITexture = (Texture2D)Resources.Load("Textures/UserInterface/UIFrame");
				foreach( MeshRenderer bgRenderer in bgRendererList )
					bgRenderer.material.mainTexture = bgUITexture;
			}
		}
	}
	
	public void UnloadInGameAssets () {
		
		if( LoopHandler.enableHowToPlay == 1 ){
			
			element01Renderer.material.mainTexture = null;
			element02Renderer.material.mainTexture = null;
			element03Renderer.material.mainTexture = null;
			element04Renderer.material.mainTexture = null;
			element05Renderer.material.mainTexture = null;
			element06Renderer.material.mainTexture = null;
			element07Renderer.material.mainTexture = null;
			element08Renderer.material.mainTexture = null;
			element09Renderer.material.mainTexture = null;
			element10Renderer.material.mainTexture = null;
			element11Renderer.material.mainTexture = null;
			element12Renderer.material.mainTexture = null;
			element13Renderer.material.mainTexture = null;
			element14Renderer.material.mainTexture = null;
			
			foreach( MeshRenderer bgRenderer in bgRendererList )
				bgRenderer.material.mainTexture = null;
		}
	}
	
	public void Init(){
		
		// Only the first entry equal to 1 is shown. If none is 1, currentHowToID keeps its
		// previous value.
		for( int i=0; i<LoopHandler.howToTextsNeededList.Length; ++i ){
			if( LoopHandler.howToTextsNeededList[i] == 1 ){
				howToTransformList[i].gameObject.SetActive(true);
				currentHowToID = i;
				break;
			}
		}
	}
	
	public bool Clear () {
		
		// With no panel active, the marking step is skipped and only the remaining entries are
		// checked.
		if( currentHowToID != -1 ){
			
			if( LoopHandler.howToTextsNeededList[currentHowToID] == 1 ){
				
				LoopHandler.howToTextsNeededList[currentHowToID] = 2;
				// The entry is persisted under a per-index key; for example, index 3 stores 2
				// under howTo3-show.
				PlayerPrefs.SetInt( ("howTo" + currentHowToID) + "-show", LoopHandler.howToTextsNeededList[currentHowToID] );
				
				howToTransformList[currentHowToID].gameObject.SetActive(false);
				currentHowToID = -1;
			}
		}
		
		bool retVal = true;
		
		// A 1 means another panel is waiting, so the pause flag is raised and scanning stops,
		// while a 0 only blocks completion. With all entries at 2, or an empty list, retVal stays
		// true.
		for( int i=0; i<LoopHandler.howToTextsNeededList.Length; ++i ){
			if( LoopHandler.howToTextsNeededList[i] == 1 ){
				
				retVal = false;
				LoopHandler.needHowToPlayPause = true;
				break;
			}
			else if( LoopHandler.howToTextsNeededList[i] == 0 )
				retVal = false;
		}
		
		// How-to is disabled and saved under howToOn, so LoadInGameAssets and UnloadInGameAssets
		// do nothing while it stays 0.
		if( retVal ){
			LoopHandler.enableHowToPlay = 0;
			PlayerPrefs.SetInt("howToOn", LoopHandler.enableHowToPlay);
		}
		
		return retVal;
	}
}
