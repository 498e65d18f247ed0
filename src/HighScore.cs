using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class HighScore : MonoBehaviour {

	public int maxListLength;

	public List<int> scores;
	
	public List<int> defaultHighScores;

    public string saveFileName;

	void Start()
	{
	}
	
	string LoadSavePath()
	{
		// No separator is added, so saveFileName has to supply one.
		return Application.persistentDataPath + saveFileName + ".xml";
	}
	
	public void Load()
	{
		scores = LoadHighScore(LoadSavePath());
	}
	
	public void Save()
	{
		SaveHighScore(scores, LoadSavePath());
	}
	
	public bool AddScore(int newScore)
	{
		if(scores.Count < maxListLength)
		{
			Debug.Log("Added Score because there is space in high score list");
			AcceptScore(newScore);
			return true;
		}
		
		// The list is sorted descending, so the last entry is the smallest.
		if(newScore > scores[scores.Count-1])
		{
			Debug.Log("Added Score because it was larger than another score");
			AcceptScore(newScore);
			return true;
		}
		
		// New score was smaller than the smallest score in the list -> no high score
		Debug.Log("No new High Score");	
		return false;
	}
	
	void AcceptScore(int score)
	{
		scores.Add(score);
		
		// Lame sorting: Just push every element one place to the front until the element that was
		// added last is in its position.
		for(int i = scores.Count-1; i > 0; i--)
		{
			if(scores[i] > scores[i-1])
			{
				int tempScore = scores[i];
				scores[i] = scores[i-1];
				scores[i-1] = tempScore;
			}
		}
		
		// Shorten list to maximum length
		while(scores.Count > maxListLength)
		{
			// Remove last element
			scores.Remove(scores[scores.Count-1]);
		}
	}
	
	
	// Stores just a list of values without any names.
	
	List<int> LoadHighScore(string path)
	{
		List<int> outputList = new List<int>();
		
		try
		{
		using(XmlReader reader = XmlReader.Create(path))
		{
			while(reader.Read())
			{
				if(XmlToolBox.CurrentNodeIs("HighScoreEntry", reader))
				{
					// Parsed as float then truncated to int.
					outputList.Add( (int)XmlToolBox.StringToFloat(reader.GetAttribute("score")) );
				}
			} // while
		}
		}
		catch {
			Debug.Log("No high score list found, creating default one instead");
			// Any read or parse error falls back to a copy of the default list, so later adds
			// leave it as it is.
			outputList = new List<int>(defaultHighScores);
		}
		
		return outputList;
		
	} // LoadHighScore
	
	void SaveHighScore(List<int> scoreList, string path)
	{
		using(XmlWriter writer = XmlWriter.Create(path))
		{
			writer.WriteStartDocument();
			writer.WriteStartElement("HighScoreList");
			
			foreach(int value in scoreList)
			{
				writer.WriteStartElement("HighScoreEntry");
				
				writer.WriteAttributeString("score", value.ToString());	
				
				writer.WriteEndElement(); // end HighScore			
				
			} // foreach
			
			writer.WriteEndElement(); // end HighScoreList
			writer.WriteEndDocument();
			
			writer.Close();
		
		}
		
	} // SaveHighScore

	void Update () 
	{
	}
}
