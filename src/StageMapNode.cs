/*
 * Wires a map node's two ring animators and glow sprite by walking its whole transform tree and
 * matching tags; if a tag repeats, the last match visited wins.
 */
using UnityEngine;

public class StageMapNode : MonoBehaviour
{
	public Animator beatCounterRing1;
	public Animator beatCounterRing2;
	
	public SpriteRenderer mapNodeGlow;

	void Awake ()
	{
		AssignReferences(transform);
	}
	
	void AssignReferences (Transform root)
	{
		if(root.tag == "BeatCounterRing1")
			beatCounterRing1 = root.GetComponent<Animator>();
		else if(root.tag == "BeatCounterRing2")
			beatCounterRing2 = root.GetComponent<Animator>();
		else if(root.tag == "MapNodeGlow")
			mapNodeGlow = root.renderer as SpriteRenderer;
		
		foreach (Transform child in root)
		{
			AssignReferences(child);
		}
	}
}
