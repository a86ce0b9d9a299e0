/*
 * Plain data for a parsed dialogue script. DialogueData holds the cartridge list and a start
 * index, and each cartridge keeps parallel per-row lists plus character texture and name fields.
 */
using System.Collections.Generic;

public class DialogueData
{
	public int startLine = new int();
	public List<DialogueCartridge> Cartridge;
}

public class DialogueCartridge
{
	public List<int> Index;
	public List<string> CharacterName;
	public List<int> CharacterIllustID;
	public List<int> BackgroundID;
	public List<string> Text;
	public List<string> Screen;
	public List<string> AppearType;
	public List<string> Effect;
	public List<string> Gesture;
	public List<string> Expression;
	public List<string> Emotion;
	/// <summary>
	/// CSVtoList leaves this null when a row lacks a twelfth cell.
	/// </summary>
	public List<int> Function;
	public UnityEngine.Texture LeftCharTexture;
	public UnityEngine.Texture CenterCharTexture;
	public UnityEngine.Texture RightCharTexture;
	public string leftName;
	public string centerName;
	public string rightName;
	public int SpeakerPos;
	public string SpeakerName;

	public string Log;
}
