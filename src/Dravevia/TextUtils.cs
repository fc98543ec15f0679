/*
 * Splits text into its lines and, when given a LineFilter, keeps only the lines whose beginnings
 * pass its prefix lists; TextDataCreator uses the require list to pull out one tagged section of a
 * file at a time.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Dravevia
{ 	
	public static class TextUtils
	{
		public static string[] Lines(string text)
		{
			return Lines(text, null);
		}
		
		public static string[] Lines(string text, LineFilter filter)
		{
			ArrayList arrayList = new ArrayList();
			StringReader stringReader = new StringReader(text);
			
			// Empty text gives an empty array.
			while(stringReader.Peek() != -1)
			{
				bool isValid = true;
				string line = stringReader.ReadLine();
				
				if(filter != null)
				{
					if(filter.m_StartsWith.m_Ignore != null)
					{
						foreach(string s in filter.m_StartsWith.m_Ignore)
						{
							if(line.StartsWith(s) == true)
							{
								isValid = false;
								break;
							}
						}
					}
					
					// The require check runs after the ignore check and resets isValid, so a line
					// that matches both lists is kept.
					if(filter.m_StartsWith.m_Require != null)
					{
						isValid = false;
						foreach(string s in filter.m_StartsWith.m_Require)
						{
							if(line.StartsWith(s) == true)
							{
								isValid = true;
								break;
							}
						}
					}
				}
				
				if(isValid == true)
				{
					arrayList.Add(line);
				}
			}
			
			return arrayList.ToArray(typeof(string)) as string[];
		}
		
		public class LineFilter
		{
			public StartsWith m_StartsWith = new StartsWith();
			
			public class StartsWith
			{
				public string[] m_Ignore;
				public string[] m_Require;
			}
		}
	}
	
}
