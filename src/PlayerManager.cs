/*
 * Keeps other schools' rosters in a static dictionary keyed by school id and advances them a year
 * at a time. A school seen for the first time gets a full roster. A known school loses players who
 * are no longer students and, when asked, gains a new intake. Only newly created players get ids,
 * drawn from one counter shared by all schools.
 */
using System.Collections.Generic;

namespace SaveData
{
    /// <summary>
    /// 他校の選手データ
    /// </summary>
    public static class PlayerManager
    {
        // 他校の部員数
        const int MEMBERS = 18;

        // 学校ID → 部員
        static Dictionary<int, List<Player>> otherSchoolPlayers = new Dictionary<int, List<Player>>();

        // 他校の選手のID（自校の選手と重ならないよう負の数）
        static int lastId = 0;

        /// <summary>
        /// 他校の生徒が一年進む：卒業した生徒が抜け、新入生が入る。
        /// まだ部員のいない学校は全学年の部員を作る（option は使わない）
        /// </summary>
        public static void SwapOtherSchoolPlayers(List<School> schools, object option, bool withNewStudents)
        {
            foreach (School school in schools)
            {
                if (school.Id == GameData.GetMySchool().Id)
                {
                    continue;
                }
                List<Player> players;
                List<Player> newPlayers = new List<Player>();
                // The own school is skipped above, so it never gets an entry here.
                if (!otherSchoolPlayers.TryGetValue(school.Id, out players))
                {
                    newPlayers = otherSchoolPlayers[school.Id] = DataCreater.CreatePlayers(school, MEMBERS);
                }
                else
                {
                    // Removal is judged against the current NowYear, so which grade leaves depends
                    // on whether the year has already been advanced.
                    players.RemoveAll(p => !p.IsStudent(GameData.NowYear));
                    if (withNewStudents)
                    {
                        newPlayers = DataCreater.InitPlayerList(school, false, new Manager(), DataCreater.CreateSpecialBallGacha(), 0, GameData.NowYear);
                        players.AddRange(newPlayers);
                    }
                }
                foreach (Player player in newPlayers)
                {
                    // The counter counts down, so ids run −1, −2 and so on; players already in a
                    // roster keep theirs.
                    player.Id = --lastId;
                }
            }
        }
    }
}
