// Stand-in for Unity's Social API, the sign-in and leaderboard service, which is not rebuilt: a
// local user always signs in, reported scores are kept per board and printed when the leaderboard
// is shown.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null)
				callback(true);
		}
	}

	public static class Social
	{
		static LocalUser s_User = new LocalUser();
		static SortedDictionary<string, List<long>> s_Boards = new SortedDictionary<string, List<long>>();

		internal static void Reset()
		{
			s_User = new LocalUser();
			s_Boards.Clear();
		}

		public static LocalUser localUser { get { return s_User; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (s_User.authenticated)
			{
				if (!s_Boards.ContainsKey(board))
					s_Boards[board] = new List<long>();
				s_Boards[board].Add(score);
			}
			if (callback != null)
				callback(s_User.authenticated);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, List<long>> board in s_Boards)
			{
				List<long> scores = new List<long>(board.Value);
				scores.Sort((x, y) => y.CompareTo(x));
				Engine.Print("leaderboard " + board.Key + ": " + string.Join(", ", scores));
			}
		}
	}
}
