/*
 * Compares copies of the own players, taken before training, with the live players and reports
 * what changed. CheckAndAddLogs walks each own player and matches its copy by Id. It then diffs
 * every entry of the abilities table, every special skill and every special ball, and adds one
 * joined line per changed player to a TrainingResultLog. SetResult then clears the Contents list
 * and instantiates one RawResult row for each player with an entry in that log. Closing hides the
 * pane and calls CloseEventListener if one is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TrainingResult
{
    /// <summary>
    /// 練習結果画面
    /// </summary>
    public class PaneTrainResultScript : MonoBehaviour
    {
        /// <summary>
        /// 結果に載せる能力（名前と値）
        /// </summary>
        private static readonly KeyValuePair<string, Func<Player, int>>[] abilities =
        {
            new KeyValuePair<string, Func<Player, int>>("ミート", p => p.SkillBat),
            new KeyValuePair<string, Func<Player, int>>("長打", p => p.SkillLongHit),
            new KeyValuePair<string, Func<Player, int>>("バント", p => p.SkillBant),
            new KeyValuePair<string, Func<Player, int>>("走塁", p => p.SkillRun),
            new KeyValuePair<string, Func<Player, int>>("内野", p => p.SkillInField),
            new KeyValuePair<string, Func<Player, int>>("外野", p => p.SkillOutField),
            new KeyValuePair<string, Func<Player, int>>("一塁", p => p.Skill1B),
            new KeyValuePair<string, Func<Player, int>>("二塁", p => p.Skill2B),
            new KeyValuePair<string, Func<Player, int>>("三塁", p => p.Skill3B),
            new KeyValuePair<string, Func<Player, int>>("遊撃", p => p.SkillSS),
            new KeyValuePair<string, Func<Player, int>>("捕手", p => p.SkillCacth),
            new KeyValuePair<string, Func<Player, int>>("投手守備", p => p.SkillPitchDefence),
            new KeyValuePair<string, Func<Player, int>>("投球", p => ((Pitcher)p).SkillPitching),
            new KeyValuePair<string, Func<Player, int>>("牽制", p => ((Pitcher)p).SkillPickOff),
            new KeyValuePair<string, Func<Player, int>>("筋力", p => p.Strength),
            new KeyValuePair<string, Func<Player, int>>("肩力", p => p.ThrowPow),
            new KeyValuePair<string, Func<Player, int>>("走力", p => p.RunSpeed),
            new KeyValuePair<string, Func<Player, int>>("脚力", p => p.LegPow),
            new KeyValuePair<string, Func<Player, int>>("スタミナ", p => p.Toughness),
            new KeyValuePair<string, Func<Player, int>>("野球脳", p => p.Wisdom),
            new KeyValuePair<string, Func<Player, int>>("リード", p => ((Catcher)p).Lead),
            new KeyValuePair<string, Func<Player, int>>("人間性", p => p.Humanity),
            new KeyValuePair<string, Func<Player, int>>("体力", p => p.NowEnergy),
            new KeyValuePair<string, Func<Player, int>>("やる気", p => p.Motivation),
            new KeyValuePair<string, Func<Player, int>>("調子", p => p.Condition),
        };

        /// <summary>
        /// Optional callback, run by OnBtnClose after the pane is hidden.
        /// </summary>
        public UnityAction CloseEventListener { get; set; }

        /// <summary>
        /// 時間を進める前の選手（写し）と今の選手を比べ、変わった能力を選手ごとにログに足す
        /// </summary>
        public void CheckAndAddLogs(List<Player> beforePlayers, TrainingResultLog log)
        {
            foreach (Player player in GameData.GetMyPlayers())
            {
                // Players with no matching copy are skipped and get no log line.
                Player before = beforePlayers.Find(p => p.Id == player.Id);
                if (before == null)
                {
                    continue;
                }
                string s = "";
                // Local function that appends to s. A diff of 3 adds "ミート+3", a diff of −2 adds
                // "長打-2", and 0 adds nothing, so unchanged values never reach the log.
                void AddChange(string name, int diff)
                {
                    if (diff != 0)
                    {
                        s += (s.Length > 0 ? "　" : "") + name + (diff > 0 ? "+" : "") + diff;
                    }
                }
                foreach (var ability in abilities)
                {
                    // The table's Pitcher and Catcher casts need both the live player and the copy
                    // to be of those types.
                    AddChange(ability.Key, ability.Value(player) - ability.Value(before));
                }
                foreach (Player.Skill skill in Enum.GetValues(typeof(Player.Skill)))
                {
                    // A skill missing from the dictionary counts as 0, so gaining a level-2 skill
                    // reads +2 and losing it reads −2.
                    AddChange(GameDictionalies.GetSkillStr(skill), player.GetSpecialSkillValue(skill) - before.GetSpecialSkillValue(skill));
                }
                var balls = ((Pitcher)player).SpecialBallList;
                var ballsBefore = ((Pitcher)before).SpecialBallList;
                // The union also covers balls that exist only before or only now: a ball learned
                // at level 1 gives +1, and one lost at level 2 gives −2.
                foreach (SpecialBall ball in ballsBefore.Keys.Union(balls.Keys))
                {
                    AddChange(ball.Name, (balls.TryGetValue(ball, out int level) ? level : 0) - (ballsBefore.TryGetValue(ball, out int levelBefore) ? levelBefore : 0));
                }
                if (s.Length > 0)
                {
                    // SetResult trims this trailing newline again.
                    log.AddLog(player, s + "\n");
                }
            }
        }

        /// <summary>
        /// ログのある選手ごとに一行表示する
        /// </summary>
        public void SetResult(TrainingResultLog log, bool isDebug)
        {
            Transform contents = transform.Find("Contents");
            for (int i = 0; i < contents.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount stays fixed while
                // this loop runs.
                Destroy(contents.GetChild(i).gameObject);
            }
            transform.Find("DspTitle").GetComponent<Text>().text = GameData.NowDateStr + "　練習結果";
            transform.Find("BtnClose/Text").GetComponent<Text>().text = "閉じる";
            foreach (Player player in GameData.GetMyPlayers())
            {
                // Only players with a log entry get a row.
                if (!log.Log.ContainsKey(player))
                {
                    continue;
                }
                // Each row is a fresh instance of the RawResult prefab from Resources, parented
                // under Contents in the players' order.
                GameObject raw = (GameObject)Instantiate(Resources.Load("RawResult"), contents);
                raw.transform.Find("DspName").GetComponent<Text>().text = player.NameFullNamePlate;
                raw.transform.Find("DspLog").GetComponent<Text>().text = log.Log[player].TrimEnd('\n');
            }
        }

        public void OnBtnClose()
        {
            gameObject.SetActive(false);
            // Hidden before the callback runs, so the listener sees the pane already closed.
            if (CloseEventListener != null)
            {
                CloseEventListener();
            }
        }
    }
}
