using System;
using System.IO;

/// <summary>
/// The Stages, Levels and Patterns resources are hidden from a reader, and no decoder for them is
/// written here: this refuses, so Builder.BuildGameFromXML builds no modes and the scene sets
/// GameGrid.modeList.
/// </summary>
public class Encryptor
{
	public static Encryptor instance = new Encryptor();

	public T DecryptAndDeserializeXML<T>(Stream stream)
	{
		throw new NotSupportedException("The hidden Stages, Levels and Patterns resources are not decoded here; the scene sets GameGrid.modeList.");
	}
}
