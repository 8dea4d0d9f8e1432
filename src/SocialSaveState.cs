using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class SocialSaveState : MonoBehaviour
{
	public static SocialSaveState instance;
	public SocialSave socialSave;
	const string fileName = "SocialSave.xml";

	void Awake()
	{
		instance = this;
	}

	// Reads the stored SocialSave, or starts a new one (tryLogIn true) when none is stored.
	public void LoadSocialData()
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (File.Exists(path))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(SocialSave));
			using (FileStream stream = File.OpenRead(path))
			{
				socialSave = (SocialSave)serializer.Deserialize(stream);
			}
		}
		else
		{
			socialSave = new SocialSave();
		}
	}
}
