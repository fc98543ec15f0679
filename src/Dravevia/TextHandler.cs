using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Dravevia
{
	public static class TextHandler
	{
		static Dictionary<string, string>				m_Dictionary      = null;
		static List<Dictionary<string, string>>			m_DictionaryList  = null;
		static Dictionary<string, string>				m_LastDictionary  = null;
		
		public static int NumberOfLanguages = 0;
		
		public static string[] languagenames = new string[20];
		
		// Public Properties
		
		public static bool	isReady		{ get { return m_Dictionary		!= null; } }


		public static void SetUpTextFile(TextAsset file, string language)
		{
			// Column 0 holds the key and language columns start at 1. If no language matches, the
			// first language column is used.
			int languageIndex = 1;
			
			m_Dictionary 	 = new Dictionary<string, string>();
			// Resets the lookup tables, so a reload starts with a fresh bucket in the new list.
			m_DictionaryList = new List<Dictionary<string, string>>(1);
			m_LastDictionary = null;
			
			if(file == null)
			{
				file = Resources.Load("TGtext", typeof(TextAsset)) as TextAsset;
			}

			string[] lines = TextUtils.Lines(file.text);
			
			bool looked = false;
			foreach(string	line in lines)
			{
				if(line.StartsWith("//"))
					continue;
				
				string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.None);
				
				int tabLen = tabSplit.Length;
				if(tabLen > 1)
				{
					// The header row lists the language names. Reading stops at the first numeric
					// field; a header without one would run past the end of the array.
					if((looked == false)&&(tabSplit[0] == "langageheadingsMess"))
					{
						//first line. Use this to grab the languages
						//need to know the language of localization
						NumberOfLanguages = 0;
						bool readingNames = true;
						
						while( readingNames == true )
						{
							//skip the left most which is the name "langageheadingMess"
							string heading = tabSplit[NumberOfLanguages+1];
							//set up names of all languages
							int num = 0;

							bool res = false;
							res = int.TryParse(heading, out num);

							
							if ( res == false )
							{
								//not parseable as an int so is a language name
								languagenames[NumberOfLanguages] = heading;
								NumberOfLanguages++;
							}
							else
							{
								readingNames = false;
							}
						}
						
						//which language is it?
						for( int i=0;i<NumberOfLanguages;i++)
						{
							if (languagenames[i] == language)
							{
								languageIndex = (i+1);
							}
						}

						
						looked = true;
					}
					
					// Keys are lower-cased, and only keys ending in "mess" are stored. GetString
					// lower-cases its label to match.
					string key = tabSplit[0].ToLower();
					
					if(key.EndsWith("mess"))
					{
						AddToken(key, tabSplit[languageIndex]);	
					}
				}
			}
		}
		
		public static void SetUpTextFile(string filetext, string language)
		{
			int languageIndex = 1;
			
			m_Dictionary 	 = new Dictionary<string, string>();
			m_DictionaryList = new List<Dictionary<string, string>>(1);
			m_LastDictionary = null;
			
			string[] lines = TextUtils.Lines(filetext);
			
			bool looked = false;
			foreach(string	line in lines)
			{
				if(line.StartsWith("//"))
					continue;
				
				string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.None);
				
				int tabLen = tabSplit.Length;
				if(tabLen > 1)
				{
					if((looked == false)&&(tabSplit[0] == "langageheadingsMess"))
					{
						//first line. Use this to grab the languages
						//need to know the language of localization
						NumberOfLanguages = 0;
						bool readingNames = true;
						
						while( readingNames == true )
						{
							//skip the left most which is the name "langageheadingMess"
							string heading = tabSplit[NumberOfLanguages+1];
							//set up names of all languages
							int num = 0;

							bool res = false;
							res = int.TryParse(heading, out num);

							
							if ( res == false )
							{
								//not parseable as an int so is a language name
								languagenames[NumberOfLanguages] = heading;
								NumberOfLanguages++;
							}
							else
							{
								readingNames = false;
							}
						}
						
						//which language is it?
						for( int i=0;i<NumberOfLanguages;i++)
						{
							if (languagenames[i] == language)
							{
								languageIndex = (i+1);
							}
						}

						
						looked = true;
					}
					
					string key = tabSplit[0].ToLower();
					
					if(key.EndsWith("mess"))
					{
						AddToken(key, tabSplit[languageIndex]);	
					}
				}
			}
		}


		public static string GetString( string label)
		{
			string l = label.ToLower();
			string token = GetToken(l);
			if(token == null)
			{
				// "@@@@" shows up in the UI when a key is missing, instead of a null.
				token = "@@@@";
			}
			return token;
		}
		
		public static IEnumerator WaitUntilReady()
		{
			while(!isReady)
			{
				yield return null;
			}
		}
		
		static void AddToken(string key, string token)
		{
			// Tokens are split into buckets of 256 entries each.
			if(m_LastDictionary == null || m_LastDictionary.Count == 256)
			{
				m_LastDictionary = new Dictionary<string, string>();
				m_DictionaryList.Add(m_LastDictionary);
			}
			
			// When a key appears twice, the first value wins and later duplicates are dropped.
			if(GetToken(key) != null)
			{
				return;
			}
			
			m_LastDictionary.Add(key, token);
		}
		
		static string GetToken(string key)
		{
			foreach(Dictionary<string, string> d in m_DictionaryList)
			{
				if(d.ContainsKey(key) == true)
				{
					return d[key];
				}
			}
			return null;
		}
	}
}
