/*
 * Masks blocked words in text with asterisks. Initialize indexes each blocked word by its first
 * character and then by its last character, so a candidate is only compared with words sharing
 * both ends. Filter repeatedly calls FindSensitiveWord from just past the previous match and
 * copies the text between matches. Each match is replaced with as many stars as it spans, capped
 * at nine. The ignore set and gap character are read on every search.
 */
using System;
using System.Collections.Generic;

namespace HotUpdate
{
	internal sealed class SensitiveWord
	{
		/// <summary>
		/// Maps a last character to the blocked words that end with it.
		/// </summary>
		public Dictionary<char, List<string>> LastWords = new();
	}

	/// <summary>
	/// 违规词过滤
	/// </summary>
	public static class IllegalWordsFilter
	{
		private const int STARS_MAX_COUNT = 10;
		private static string[] stars;
		private static readonly Dictionary<char, SensitiveWord> sensitiveWordMap = new();

		//特殊符号
		private static readonly HashSet<char> specialCode = new()
		{
			'·', '~', '！', '@', '#', '￥', '%', '…', '&',
			'*', '（', '）', '-', '=', '—', '+', '【', '】',
			'｛',
		};

		/// <summary>
		/// The value 0 turns gap mode off; any other character makes matching work on runs
		/// separated by that character.
		/// </summary>
		private static char gap = (char)0;

		private static HashSet<char> ignoreChars = new();
		
		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="blockWords"></param>
		public static void Initialize(string[] blockWords)
		{
			// stars[n] holds n asterisks, for n from 0 to 9.
			stars = new string[STARS_MAX_COUNT];
			string starsStr = string.Empty;
			for (int i = 0; i < STARS_MAX_COUNT; i++)
			{
				stars[i] = starsStr;
				starsStr += "*";
			}

			for (int i = 0; i < blockWords.Length; i++)
			{
				string blockWord = blockWords[i];
				if (string.IsNullOrEmpty(blockWord))
				{
					continue;
				}
				char first = blockWord[0];
				char last = blockWord[blockWord.Length - 1];
				SensitiveWord word;
				List<string> lastWords;
				if (!sensitiveWordMap.TryGetValue(first, out word))
				{
					word = new SensitiveWord();
					sensitiveWordMap.Add(first, word);
				}
				// A one-character word, also a later one with a first character already present,
				// is marked by the '￥' key so a lone first character counts as a match.
				if (blockWord.Length == 1)
				{
					if (!word.LastWords.ContainsKey('￥'))
					{
						word.LastWords.Add('￥', new List<string>());
					}
				}
				else if (word.LastWords.TryGetValue(last, out lastWords))
				{
					if (!lastWords.Contains(blockWord))
					{
						lastWords.Add(blockWord);
					}
				}
				else
				{
					lastWords = new List<string>() { blockWord };
					word.LastWords.Add(last, lastWords);
				}
			}
		}


		public static void SetGap(char value)
		{
			gap = value;
		}
		/// <summary>
		/// 过滤
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public static string Filter(string source)
		{
			source = source.Trim();
			if (string.IsNullOrEmpty(source))
			{
				return source;
			}
			string temp = string.Empty;
			int preEndIndex = -1;
			for (int i = 0; i < source.Length;)
			{
				var (startIndex, endIndex) = FindSensitiveWord(source, i);
				if (startIndex < 0) break;
				temp += source.Substring(preEndIndex + 1, startIndex - preEndIndex - 1);
				int count = endIndex - startIndex + 1;
				// A match of ten or more characters still gets nine stars. For example, with "abc"
				// blocked, the match 2..4 in "xxabcx" yields "xx***x".
				temp += stars[(count < STARS_MAX_COUNT) ? count : 9];
				preEndIndex = endIndex;
				i = endIndex + 1;
			}
			temp += source.Substring(preEndIndex + 1, source.Length - preEndIndex - 1);

			return temp;
		}

		/// <summary>
		/// 添加忽略字符
		/// </summary>
		public static void AddIgnoreChar(char value)
		{
			if (!ignoreChars.Contains(value))
			{
				ignoreChars.Add(value);
			}
		}

		/// <summary>
		/// 寻找第一个敏感词
		/// </summary>
		/// <param name="words"></param>
		/// <param name="startIndex"></param>
		/// <returns></returns>
		private static (int startIndex, int endIndex) FindSensitiveWord(string words, int startIndex)
		{
			int searchStart;
			int searchEnd;
			int wordRoot;
			string matchedWord;
			// In gap mode a word may only start at index 0 or right after a gap character; needGap
			// is true when the current position may start a word.
			bool needGap = startIndex == 0;
			bool hasGap = gap != 0;
			bool hasIgnoreChar = ignoreChars.Count > 0;
			while (startIndex < words.Length)
			{
				if (hasIgnoreChar && ignoreChars.Contains(words[startIndex]))
				{
					startIndex++;
				}
				else if (hasGap && !needGap)
				{
					needGap = words[startIndex] == gap;
					startIndex++;
				}
				else
				{
					needGap = false;
					if (!sensitiveWordMap.TryGetValue(words[startIndex], out var sensitiveWord))
					{
						startIndex++;
					}
					else
					{
						searchStart = startIndex;
						searchEnd = startIndex + 1;
						matchedWord = words[startIndex].ToString();
						// Without a gap, each non-ignored character is appended, and whenever it
						// is a known last character the text so far is compared. With "abc"
						// blocked, scanning "abc" builds "ab", then "abc", and returns (0, 2).
						// Ignored characters are skipped but still fall inside the returned range.
						while (searchEnd < words.Length)
						{
							if (hasIgnoreChar && ignoreChars.Contains(words[searchEnd]))
							{
								searchEnd++;
								continue;
							}
							if (hasGap)
							{
								// In gap mode the scan jumps to the character before the next gap,
								// or to the final character, so only ends of runs are tested. The
								// comparison then uses the whole substring, gaps included, and the
								// += 2 steps past the gap.
								if (searchEnd != words.Length - 1)
								{
									if (words[searchEnd] != gap)
									{
										searchEnd++;
										continue;
									}
									searchEnd--;
								}
							}
							else
							{
								matchedWord += words[searchEnd].ToString();
							}
							if (!sensitiveWord.LastWords.TryGetValue(words[searchEnd], out var searchWords))
							{
								if (hasGap)searchEnd += 2;
								else searchEnd++;
							}
							else
							{
								wordRoot = searchEnd;
								if (hasGap)
								{
									matchedWord = words.Substring(searchStart, wordRoot - searchStart + 1);
								}
								for (int i = 0; i < searchWords.Count; i++)
								{
									if (matchedWord == searchWords[i])
									{
										return (searchStart, wordRoot);
									}
								}
								if (hasGap)searchEnd += 2;
								else searchEnd++;
							}
						}
						// Reached only when the scan hits the end with no multi-character match,
						// so any longer word found from this start wins over the single-character
						// one.
						if (sensitiveWord.LastWords.ContainsKey('￥'))
						{
							return (searchStart, searchStart);
						}
						startIndex++;
					}
				}
			}
			return (-1, -1);
		}
	}
}
