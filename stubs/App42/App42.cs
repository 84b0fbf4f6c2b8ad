// Stand-in for the App42 (ShepHertz) SDK's score board: offline; scores are kept in app42_scores.json under Application.persistentDataPath, and each call is answered on the next frame, after it has returned.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace com.shephertz.app42.paas.sdk.csharp
{
    /// <summary>
    /// Receives a service call's answer.
    /// </summary>
    public interface App42CallBack
    {
        void OnSuccess(object response);

        void OnException(Exception exception);
    }

    public static class App42API
    {
        public static game.ScoreBoardService BuildScoreBoardService()
        {
            return new game.ScoreBoardService();
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
    /// <summary>
    /// One saved score: the game, the player and the value, with the time it was saved (UTC).
    /// </summary>
    public class Score
    {
        public string GameName { get; set; }

        public string UserName { get; set; }

        public double Value { get; set; }

        public DateTime CreatedOn { get; set; }
    }

    /// <summary>
    /// Keeps every saved score in one file. Each call reads the file anew, so scores from an
    /// earlier run count. Answers go to the callback at the start of the next frame, as the
    /// service answers after the call has returned; a null callback gets nothing.
    /// </summary>
    public class ScoreBoardService
    {
        const string ScoresFile = "app42_scores.json";

        internal ScoreBoardService()
        {
        }

        /// <summary>
        /// Adds the score; the callback's OnSuccess gets the saved Score.
        /// </summary>
        public void SaveUserScore(string gameName, string userName, double gameScore, App42CallBack callBack)
        {
            List<Score> scores = Load();
            Score score = new Score { GameName = gameName, UserName = userName, Value = gameScore, CreatedOn = DateTime.UtcNow };
            scores.Add(score);
            File.WriteAllText(PathOf(), JsonSerializer.Serialize(scores, new JsonSerializerOptions { WriteIndented = true }));
            if (callBack != null)
            {
                UnityEngine.Engine.AnswerNextFrame(() => callBack.OnSuccess(score));
            }
        }

        /// <summary>
        /// The callback's OnSuccess gets a List&lt;Score&gt; of at most max entries for that game:
        /// each player's best score, best first, an earlier score first on a tie.
        /// </summary>
        public void GetTopNRankers(string gameName, int max, App42CallBack callBack)
        {
            List<Score> top = Load()
                .Where(s => s.GameName == gameName)
                .GroupBy(s => s.UserName)
                .Select(g => g.OrderByDescending(s => s.Value).ThenBy(s => s.CreatedOn).First())
                .OrderByDescending(s => s.Value)
                .ThenBy(s => s.CreatedOn)
                .Take(max)
                .ToList();
            if (callBack != null)
            {
                UnityEngine.Engine.AnswerNextFrame(() => callBack.OnSuccess(top));
            }
        }

        static List<Score> Load()
        {
            string path = PathOf();
            if (!File.Exists(path))
            {
                return new List<Score>();
            }
            return JsonSerializer.Deserialize<List<Score>>(File.ReadAllText(path));
        }

        static string PathOf()
        {
            return Path.Combine(UnityEngine.Application.persistentDataPath, ScoresFile);
        }
    }
}
