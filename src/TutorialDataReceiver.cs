/*
 * Loads a story script CSV through ResourceManager and turns it into DialogueData. A row whose
 * first column is non-empty starts a new cartridge, and every row from there up to the next such
 * row is stored in it. Each cartridge keeps one list per column, with one entry per row, so
 * position k in every list describes the same row. Rows before the first cartridge and rows with
 * no columns are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialDataReceiver : MonoBehaviour
{
	public DialogueData CSVtoList(string DialogueFileName)
	{
		DialogueData loaded_Data = new DialogueData();
		
		loaded_Data.Cartridge = new List<DialogueCartridge>();
		
		TextAsset DialogueFile = ResourceManager.Instance.GetTextAsset(ResourceType.TextAsset.Story_Script, DialogueFileName);
		
		using(CsvFileReader reader = new CsvFileReader(DialogueFile, EmptyLineBehavior.NoColumns))
		{
			// An index of -1 means no cartridge is open yet, and it keeps leading rows out of the
			// data.
			int index = -1;
			
			List<string> row = new List<string>();
			while(reader.ReadRow(row))
			{
				if(row.Count == 0)
					continue;
				
				// For example, first-column values "1", "", "2" give cartridge 0 two rows and
				// start cartridge 1 at the third row. The starting row is stored as data too.
				if(row[0].Length > 0)
				{
					//파일 자료 정리
					DialogueCartridge item = new DialogueCartridge();
					loaded_Data.Cartridge.Add(item);
					
					index++;
					
					loaded_Data.Cartridge[index].Index = new List<int>();
					loaded_Data.Cartridge[index].CharacterName = new List<string>();
					loaded_Data.Cartridge[index].CharacterIllustID = new List<int>();
					loaded_Data.Cartridge[index].BackgroundID = new List<int>();
					loaded_Data.Cartridge[index].Text = new List<string>();
					loaded_Data.Cartridge[index].Screen = new List<string>();
					loaded_Data.Cartridge[index].AppearType = new List<string>();
					loaded_Data.Cartridge[index].Effect = new List<string>();
					loaded_Data.Cartridge[index].Gesture = new List<string>();
					loaded_Data.Cartridge[index].Expression = new List<string>();
					loaded_Data.Cartridge[index].Emotion = new List<string>();
					loaded_Data.Cartridge[index].Function = new List<int>();
				}
				
				if(index >= 0)
				{
					DialogueCsvIndex Start_index = DialogueCsvIndex.No;
					DialogueCsvIndex End_index = DialogueCsvIndex.FUNCTION;
					string value = null;
					
					// Each enum value from No to FUNCTION is used as an integer column position,
					// so the enum's order must match the CSV's column order.
					for( DialogueCsvIndex columnIndex = Start_index; columnIndex <= End_index; ++ columnIndex)
					{
						value = null;
		
						// When a row is shorter than the enum range, its missing columns are
						// treated as empty.
						if(row.Count > (int)columnIndex)
						{
							value = row[(int)columnIndex];
						}
						
						// Empty numeric columns become "0" so Convert.ToInt32 can parse them, and
						// text columns become empty strings. For example, a blank BGID is stored
						// as 0. Non-numeric text in a numeric column still makes Convert.ToInt32
						// throw a FormatException.
						if(string.IsNullOrEmpty(value))
						{
							switch(columnIndex)
							{
							case DialogueCsvIndex.No:
							case DialogueCsvIndex.ID:
							case DialogueCsvIndex.BGID:
							case DialogueCsvIndex.FUNCTION:
								value = "0";
								break;
								
							default:
								value = string.Empty;
								break;
							}
						}
						
						// Every column is appended on every row, so all lists in a cartridge stay
						// the same length. The OUTPUT column is stored in AppearType.
						switch( columnIndex )
						{
						case DialogueCsvIndex.No:
							loaded_Data.Cartridge[index].Index.Add(System.Convert.ToInt32(value));
							break;
							
						case DialogueCsvIndex.NAME:
							loaded_Data.Cartridge[index].CharacterName.Add(value);
							break;
							
						case DialogueCsvIndex.ID:
							loaded_Data.Cartridge[index].CharacterIllustID.Add(System.Convert.ToInt32(value));
							break;
							
						case DialogueCsvIndex.BGID:
							loaded_Data.Cartridge[index].BackgroundID.Add(System.Convert.ToInt32(value));
							break;
							
						case DialogueCsvIndex.TEXT:
							loaded_Data.Cartridge[index].Text.Add(value);
							break;
							
						case DialogueCsvIndex.SCREEN:
							loaded_Data.Cartridge[index].Screen.Add(value);
							break;
							
						case DialogueCsvIndex.OUTPUT:
							loaded_Data.Cartridge[index].AppearType.Add(value);
							break;
							
						case DialogueCsvIndex.EFFECT:
							loaded_Data.Cartridge[index].Effect.Add(value);
							break;
							
						case DialogueCsvIndex.GESTURE:
							loaded_Data.Cartridge[index].Gesture.Add(value);
							break;
							
						case DialogueCsvIndex.EXPRESSION:
							loaded_Data.Cartridge[index].Expression.Add(value);
							break;
							
						case DialogueCsvIndex.EMOTION:
							loaded_Data.Cartridge[index].Emotion.Add(value);
							break;
							
						case DialogueCsvIndex.FUNCTION:
							loaded_Data.Cartridge[index].Function.Add(System.Convert.ToInt32(value));
							break;
						}
					}
				}
			}
		}
		
		// If no row opens a cartridge, the result holds an empty Cartridge list.
		return loaded_Data;
	}
}
