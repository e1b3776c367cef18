/*
 * Keeps the player's money and item unlock flags in a text file under
 * Application.persistentDataPath, one integer per line: money first, then one line for each
 * listOfItemsToUnlock entry. The file name includes SystemDefines.SOURCE_VERSION. The constructor
 * sets Singleton, reads the file, forces the first five unlock flags and writes the file straight
 * back.
 */
using UnityEngine;
using System;
using System.IO;
using MelsaVex.VRSystem;

namespace MelsaVex.VRSystem
{
//manage the config file

public class SavegamesHandler {
	public static SavegamesHandler Singleton = null; 

	public ConfigurationType parameters; 

	string configFileName;

	public SavegamesHandler () {
		Singleton = this;

		AdversitingHandler.LoadIfNotExists();

		configFileName = "_SaveGame_" + SystemDefines.SOURCE_VERSION + ".dat";

		parameters = new ConfigurationType();

		ReadConfig();		
	}

	public void ReadConfig()
	{
		// GetConfigFilePath first creates an empty file if the file can't be read, so a new
		// install reads money 0 and all flags 0 before the forced values are applied.
		StreamReader reader = new StreamReader(GetConfigFilePath());

		//0
		parameters.playerMoney = ReadParameter(reader,0);

		//1
		for(int n = 0; n < parameters.listOfItemsToUnlock.Count; n++)
			parameters.listOfItemsToUnlock[n] = ReadParameter(reader,0);

		reader.Close();

		//Forced
		parameters.listOfItemsToUnlock[0] = 1;
		parameters.listOfItemsToUnlock[1] = 1;
		parameters.listOfItemsToUnlock[2] = 1;
		parameters.listOfItemsToUnlock[3] = 1;
		parameters.listOfItemsToUnlock[4] = 0;

		SaveConfig();
	}

	public void SaveConfig()
	{
		try
		{
			StreamWriter writer = new StreamWriter(GetConfigFilePath());

			//0
			writer.WriteLine(parameters.playerMoney);
			
			//1
			for(int n = 0; n < parameters.listOfItemsToUnlock.Count; n++)
				writer.WriteLine(parameters.listOfItemsToUnlock[n]);

			writer.Close();
		}
		catch (Exception ex)
		{
			Debug.Log("Warning: reading savegame is impossible, " + ex);
		}
	}

	public static void LoadIfNotExists()
	{
		//Singleton must not exists
		if(Singleton == null)
			Singleton = new SavegamesHandler();
	}

	//file funcionts
	string GetConfigFilePath()
	{
		string configPath = Application.persistentDataPath + "/" + configFileName;

		CreateFileIfNotExists(configPath);
		
		return configPath;
	}

	void CreateFileIfNotExists(string filePath)
	{
		try
		{
			//Create the config file in new installation
			StreamReader reader = new StreamReader(filePath);
			reader.Read();
			reader.Close();
		}
		catch (Exception)
		{
			Debug.Log ("Create file in " + filePath);
			StreamWriter writer = new StreamWriter(filePath);
			writer.Close();
		}
	}

	int ReadParameter(StreamReader reader,int def)
	{
		try
		{
			int value = 0;
			// A missing or non-numeric line gives 0, because TryParse sets value to 0 when it
			// fails; def is returned only if reading throws.
			int.TryParse(reader.ReadLine(), out value);
			return value;
		}
		catch (Exception)
		{
			return def;
		}
	}

}
}
