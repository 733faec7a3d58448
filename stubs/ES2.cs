// Stand-in for the Easy Save 2 plug-in (ES2): not the plug-in itself. Its default folder is
// Application.persistentDataPath.
using System.IO;
using UnityEngine;

public static class ES2
{
	/// <summary>Makes the default folder ready for the files saved in it.</summary>
	public static void Init()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
	}

	/// <summary>Deletes the default folder with every file in it, so that the files are made anew.</summary>
	public static void DeleteDefaultFolder()
	{
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}
}
