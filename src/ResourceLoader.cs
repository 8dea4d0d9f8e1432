using System.IO;
using UnityEngine;

public class ResourceLoader
{
	public static Stream LoadResourceToStream(string resourceName)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(resourceName);
		// A missing asset gives null here, and reading its bytes then throws.
		return new MemoryStream(textAsset.bytes);
	}
}
