/*
 * Checks chat text against the ChatFilter phrase list from LocalDataManager, or masks the matches.
 * The text is lowercased and split on single spaces, and each filter phrase is lowercased and
 * split the same way. A phrase matches when its words equal consecutive text words starting at the
 * current one. CheckProhibitedWords stops at the first match. ChangeProhibitedWords replaces every
 * matched word with as many asterisks as it has characters, keeping the spacing and casing of the
 * rest.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;


namespace Util
{
    /// <summary>
    /// 문자열 채팅 유틸
    /// </summary>
    public class Chat
    {
		public static bool CheckProhibitedWords(string text)
        {
			bool IsProhibitedWord = false;
			string[] words = text.ToLower().Split(' ');
			string[] words_original = text.Split(' ');
			StringBuilder result = new StringBuilder ();

			//파일 로드
			ChatFilterData Prohibitedlist = LocalDataManager.Instance.TryGetData<ChatFilterData>(LocalDataManager.Type.ChatFilter, 0);

			int i = 0;
			int wordscount = 1;

			List <int> chatFilterNum = new List<int>();

			string[] tempchatfilterelement = null;
			if (Prohibitedlist != null)
			{
				while (i < words.Length && !IsProhibitedWord) {
					wordscount = 1;
					for (int j = 0; j < Prohibitedlist.ChatFilter.Count; j++){
						tempchatfilterelement = Prohibitedlist.ChatFilter[j].ToLower().Split(' ');
						// Comparing lengths first is only a cheap pre-check; the real test is the
						// Equals below or the phrase loop.
						if (words[i].Length == tempchatfilterelement[0].Length)//처음 단어 길이 체크
						{
							if (1 < tempchatfilterelement.Length) {//검열단어가 복합단어인경우
								//복합단어 판단
								bool Isfind = true;
								int count = i;
								for (int z = 0; z < tempchatfilterelement.Length; z++)
								{
									// A phrase that runs past the last word of the text cannot
									// match.
									if (words.Length <= count)
									{
										Isfind = false;
										break;
									}
									if (!words[count].Equals(tempchatfilterelement[z]))
									{
										Isfind = false;
										break;
									}
									count++;
								}
								if (Isfind)
								{
									IsProhibitedWord = true;
									break;
								}
							}
							else if(words[i].Equals(tempchatfilterelement[0]))
							{
								IsProhibitedWord = true;
								break;
							}
							
						}
					}
					i += wordscount;
				}
			}
			return IsProhibitedWord;
		}

		public static string ChangeProhibitedWords(string text)
        {
			string[] words = text.ToLower().Split(' ');
			string[] words_original = text.Split(' ');
			StringBuilder result = new StringBuilder ();
			
			//파일 로드
			ChatFilterData Prohibitedlist = LocalDataManager.Instance.TryGetData<ChatFilterData>(LocalDataManager.Type.ChatFilter, 0);

			int i = 0;
			int wordscount = 0;
			
			List <int> chatFilterNum = new List<int>();

			string[] tempchatfilterelement;
			if (Prohibitedlist != null)
			{
				while (i < words.Length) {
					wordscount = 1;
					for (int j = 0; j < Prohibitedlist.ChatFilter.Count; j++){
						tempchatfilterelement = Prohibitedlist.ChatFilter[j].ToLower().Split(' ');
						if (words[i].Length == tempchatfilterelement[0].Length)//처음 단어 길이 체크
						{
							if (1 < tempchatfilterelement.Length)
							{//검열단어가 복합단어인경우
								//복합단어 판단
								bool Isfind = true;
								int count = i;
								for (int z = 0; z < tempchatfilterelement.Length; z++)
								{
									if (words.Length <= count)
									{
										Isfind = false;
										break;
									}
									if (!words[count].Equals(tempchatfilterelement[z]))
									{
										Isfind = false;
										break;
									}
									count++;
								}
								if (Isfind)
								{
									// A phrase match nulls each of its words and moves i past all
									// of them. For example, "Foo bar baz" with the phrase "bar
									// baz" nulls words 1 and 2, and i jumps from 1 to 3.
									wordscount = 0;
									for (int x = i; x < count; x++)
									{
										words[x] = null;
										wordscount++;
									}
									break;
								}
							}
							else if (words[i].Equals(tempchatfilterelement[0]))
							{
								words[i] = null;
								break;
							}
							
						}
					}
					i += wordscount;
				}
				
				for (int q = 0; q < words.Length; q++)
				{
					// Null marks a matched word, and the original word's length sets the number of
					// asterisks, giving "Foo *** ***" in that example.
					if(words[q] == null)
					{
						for (int w = 0; w < words_original[q].Length; w++)
						{	//문자열 마스킹  
							result.Append("*");
						}
					}
					else
					{
						result.Append(words_original[q]);
					}
					if (q + 1 != words.Length)
					{
						result.Append(" ");
					}
				}
			}
			
			// Without filter data, the text comes back untouched.
			return Prohibitedlist != null ? result.ToString() : text;
		}
    }
}
