/*
 * Draws a horizontal row of node prefabs, one per stage of the current game mode, and scrolls it
 * so the current stage sits at the container's origin. Nodes are placed at multiples of
 * xDistBetweenNodes, and each node's two ring animators are set from its stage's cleared and
 * unlocked flags whenever the map is enabled. While the map is visible it eases toward the current
 * stage every frame and turns the character to face the way it is moving.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageMap : MonoBehaviour
{
	public MainMenu mainMenu;

	public GameObject characterPosition;
	public GameObject stageMapNodePrefab;
	public GameObject stageMapNodeContainer;
	public float moveRate;
	public float xDistBetweenNodes;

	public SpriteRenderer lineGlow;
	
	public StageMapNode stageMapNodeStationary;
	/// <summary>
	/// List index i holds the node for stage i of the current mode; BuildStageMap refills it.
	/// </summary>
	public List<StageMapNode> stageMapNodeList = new List<StageMapNode>();

	void Awake()
	{
		// Nodes are built from the game mode active at Awake; OnEnable rebuilds them for a mode
		// with another stage count.
		BuildStageMap();
	}
	
	void OnEnable ()
	{	
		// Snaps straight to the current stage so the map does not slide in from its last position;
		// e.g. stage 3 with spacing 2 puts the container at x = -6.
		stageMapNodeContainer.transform.localPosition = new Vector3(mainMenu.gameGrid.currentStage * -xDistBetweenNodes, 0f, 0f);
		
		// Only a count mismatch triggers a rebuild, so two modes with equal stage counts reuse the
		// same nodes.
		if(stageMapNodeList.Count != mainMenu.gameGrid.modeList[mainMenu.gameGrid.gameOptions.gameMode].stageList.Count)
			BuildStageMap();
		
		// Runs after any rebuild so the status lands on the nodes now in the list.
		UpdateMapStatus();
	}
	/// <summary>
	/// Destroys the old nodes before clearing the list; node i is added at list position i, which
	/// the status methods rely on.
	/// </summary>
	void BuildStageMap ()
	{
		foreach(StageMapNode node in stageMapNodeList)
			Destroy(node.gameObject);
		stageMapNodeList.Clear();
		
		//for each stage
		for(int i=0; i < mainMenu.gameGrid.modeList[mainMenu.gameGrid.gameOptions.gameMode].stageList.Count; i++)
		{
			//add map node
			GameObject stageMapNode = (GameObject)Instantiate(stageMapNodePrefab);
			stageMapNode.name = "StageMapNode" + i.ToString();
			stageMapNodeList.Add(stageMapNode.GetComponent<StageMapNode>());
			stageMapNode.transform.parent = stageMapNodeContainer.transform;
			// Starts at the container's local origin after parenting, then Translate moves node i
			// along its own x axis by i times the spacing.
			stageMapNode.transform.localPosition = Vector3.zero;
			stageMapNode.transform.Translate(xDistBetweenNodes * i, 0f, 0f);
		}
	}
	
	void Update ()
	{
		Vector3 targetVector = new Vector3(mainMenu.gameGrid.currentStage * -xDistBetweenNodes, 0f, 0f);
					
		// MoveTowards caps each frame's step at moveRate times frame time, so the slide runs at
		// constant speed and stops exactly on target.
		stageMapNodeContainer.transform.localPosition = Vector3.MoveTowards(stageMapNodeContainer.transform.localPosition, targetVector, Time.deltaTime * moveRate);
		
		// At rest the >= check holds, so the character faces right; it faces left only while the
		// container is still left of its target.
		if(stageMapNodeContainer.transform.localPosition.x >= targetVector.x)
			mainMenu.gameGrid.SetCharacterDirection(Direction.RIGHT);
		else if(stageMapNodeContainer.transform.localPosition.x < targetVector.x)
			mainMenu.gameGrid.SetCharacterDirection(Direction.LEFT);
	}
	
	/// <summary>
	/// Stages that are not unlocked leave their node's animators untouched, and that includes a
	/// stage that is cleared but locked.
	/// </summary>
	void UpdateMapStatus ()
	{		
		//for each stage
		for(int i=0; i < mainMenu.gameGrid.modeList[mainMenu.gameGrid.gameOptions.gameMode].stageList.Count; i++)
		{
			//show cleared or unlock status
			if(mainMenu.gameGrid.modeList[mainMenu.gameGrid.gameOptions.gameMode].stageList[i].cleared && mainMenu.gameGrid.modeList[mainMenu.gameGrid.gameOptions.gameMode].stageList[i].unlocked)
			{
				SetNodeClearStatus(i, mainMenu.gameGrid.modeList[mainMenu.gameGrid.gameOptions.gameMode].stageList[i].cleared);
			}
			else if(mainMenu.gameGrid.modeList[mainMenu.gameGrid.gameOptions.gameMode].stageList[i].unlocked)
				SetNodeUnlockStatus(i, mainMenu.gameGrid.modeList[mainMenu.gameGrid.gameOptions.gameMode].stageList[i].unlocked);
		}
	}
	
	/// <summary>
	/// An unlocked node shows Beat 1 on ring 1 and an emptied ring 2, while false only empties both
	/// rings. A ring is sent Exit only when its base layer is not already in BeatCounterEmpty.
	/// </summary>
	void SetNodeUnlockStatus (int nodeNum, bool unlocked)
	{
		if(unlocked)
			{		
				if(!stageMapNodeList[nodeNum].beatCounterRing1.GetCurrentAnimatorStateInfo(0).IsName("BeatCounterEmpty"))
					stageMapNodeList[nodeNum].beatCounterRing1.SetTrigger("Exit");
					
				stageMapNodeList[nodeNum].beatCounterRing1.SetInteger("Beat", 1);
				
				stageMapNodeList[nodeNum].beatCounterRing1.SetTrigger("Enter");
				
				if(!stageMapNodeList[nodeNum].beatCounterRing2.GetCurrentAnimatorStateInfo(0).IsName("BeatCounterEmpty"))
					stageMapNodeList[nodeNum].beatCounterRing2.SetTrigger("Exit");
			}
			else
			{
				if(!stageMapNodeList[nodeNum].beatCounterRing1.GetCurrentAnimatorStateInfo(0).IsName("BeatCounterEmpty"))
					stageMapNodeList[nodeNum].beatCounterRing1.SetTrigger("Exit");
				
				if(!stageMapNodeList[nodeNum].beatCounterRing2.GetCurrentAnimatorStateInfo(0).IsName("BeatCounterEmpty"))
					stageMapNodeList[nodeNum].beatCounterRing2.SetTrigger("Exit");
			}
	}
	
	/// <summary>
	/// A cleared node shows ring 1 at Beat 5 and ring 2 at Beat 1, each first sent Exit unless
	/// already in BeatCounterEmpty; false empties both rings.
	/// </summary>
	void SetNodeClearStatus (int nodeNum, bool cleared)
	{
		if(cleared)
			{
				//if not already empty
				if(!stageMapNodeList[nodeNum].beatCounterRing1.GetCurrentAnimatorStateInfo(0).IsName("BeatCounterEmpty"))
					stageMapNodeList[nodeNum].beatCounterRing1.SetTrigger("Exit");
					
				stageMapNodeList[nodeNum].beatCounterRing1.SetInteger("Beat", 5);
				
				stageMapNodeList[nodeNum].beatCounterRing1.SetTrigger("Enter");
				
				//if not already empty
				if(!stageMapNodeList[nodeNum].beatCounterRing2.GetCurrentAnimatorStateInfo(0).IsName("BeatCounterEmpty"))
					stageMapNodeList[nodeNum].beatCounterRing2.SetTrigger("Exit");
				
				stageMapNodeList[nodeNum].beatCounterRing2.SetInteger("Beat", 1);
				
				stageMapNodeList[nodeNum].beatCounterRing2.SetTrigger("Enter");				
			}
			else
			{
				//if not already empty
				if(!stageMapNodeList[nodeNum].beatCounterRing1.GetCurrentAnimatorStateInfo(0).IsName("BeatCounterEmpty"))
					stageMapNodeList[nodeNum].beatCounterRing1.SetTrigger("Exit");
				
				if(!stageMapNodeList[nodeNum].beatCounterRing2.GetCurrentAnimatorStateInfo(0).IsName("BeatCounterEmpty"))
					stageMapNodeList[nodeNum].beatCounterRing2.SetTrigger("Exit");
			}
	}	
}
