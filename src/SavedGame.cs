/*
 * Captures the running game into a SavedGame and stores it as JSON, one file per slot; reading a
 * slot reverses this. Data is taken from GameData, TournamentManager and PlayerDao. To save, call
 * FromGameData and then Write. To load, call Read and then ToGameData. The serializer settings
 * write every instance field under a "Class.field" name and keep objects shared between fields as
 * single instances. They also record runtime types, so that subclasses such as Pitcher come back
 * as themselves. Training plans and leaders are stored as plan kinds and person ids. ToGameData
 * turns them back into objects only after the school, manager and players have been restored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace SaveData
{
    /// <summary>
    /// セーブデータ（persistentDataPath/save{slot}.json）。育成画面をそのまま続けるのに要るもの
    /// </summary>
    public class SavedGame
    {
        // スロット一覧の表示用
        public string DateStr;
        public string SchoolName;

        public int Turn;
        public School School;
        public Manager Manager;
        public SupportManager Support;
        public List<Player> Players;
        // 引退した選手も含む全選手（PlayerDao）
        public List<Player> AllPlayers;
        public List<GameSchedule> GameScheduleList;
        public List<School> RequestedSchools;
        public List<List<TournamentEntry>> TournamentTable;
        // 練習は種類で、リーダーは人物IDで持つ（曜日→場所）
        public Dictionary<int, Dictionary<int, TrainingStrategy.TrainingPlan?>> TrainingPlans = new Dictionary<int, Dictionary<int, TrainingStrategy.TrainingPlan?>>();
        public Dictionary<int, Dictionary<int, int?>> TrainingLeaders = new Dictionary<int, Dictionary<int, int?>>();
        public int TutorialPhase;
        public Dictionary<GameData.HelpKey, bool> HelpEventFlags;

        // 全フィールドをそのまま保存（共有の物は共有のまま、選手はクラスも）
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new SpecialBallListConverter() },
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        /// <summary>
        /// Any int gives a file name, with no range check. For example, slot 2 gives "save2.json"
        /// and slot -1 gives "save-1.json".
        /// </summary>
        private static string GetPath(int slot)
        {
            return Path.Combine(Application.persistentDataPath, "save" + slot + ".json");
        }

        /// <summary>
        /// 今のゲームをセーブデータにする
        /// </summary>
        public static SavedGame FromGameData()
        {
            // The school name is stored twice: once in SchoolName for the slot list, and once
            // inside School.
            var saved = new SavedGame
            {
                DateStr = GameData.NowDateStr,
                SchoolName = GameData.GetMySchool().Name,
                Turn = GameData.NowTurn,
                School = GameData.GetMySchool(),
                Manager = GameData.GetManager(),
                Support = GameData.Support,
                Players = GameData.GetMyPlayers(),
                AllPlayers = new PlayerDao().LoadTmpMyAllPlayers(),
                GameScheduleList = GameData.GameScheduleList,
                RequestedSchools = GameData.RequestedSchools,
                TournamentTable = TournamentManager.TournamentTable,
                TutorialPhase = GameData.TutorialPhase,
                HelpEventFlags = GameData.HelpEventFlags,
            };
            // Each day's place map is rebuilt holding only the plan kind. For example, Swing at
            // day 1, place 2 is saved as TrainingPlan.Swing. An empty place stays null rather than
            // holding a strategy object.
            foreach (var day in GameData.TrainingPlans)
            {
                saved.TrainingPlans[day.Key] = new Dictionary<int, TrainingStrategy.TrainingPlan?>();
                foreach (var place in day.Value)
                {
                    saved.TrainingPlans[day.Key][place.Key] = place.Value?.TrainingPlanEnum;
                }
            }
            // Leaders are stored by Person.Id, and an empty place keeps null. ToGameData resolves
            // the ids back through GameData.GetPerson.
            foreach (var day in GameData.TrainingLeaders)
            {
                saved.TrainingLeaders[day.Key] = new Dictionary<int, int?>();
                foreach (var place in day.Value)
                {
                    saved.TrainingLeaders[day.Key][place.Key] = place.Value?.Id;
                }
            }
            return saved;
        }

        /// <summary>
        /// セーブデータを今のゲームにする（途中の状態はなし）
        /// </summary>
        public void ToGameData()
        {
            // The core state is restored before the training maps, because SetDayPlan reads the
            // restored players and people.
            GameData.NowTurn = Turn;
            GameData.SetSchool(School);
            GameData.SetManager(Manager);
            GameData.Support = Support;
            GameData.SetMyPlayers(Players);
            new PlayerDao().SaveTmpMyAllPlayers(AllPlayers, true);
            GameData.GameScheduleList = GameScheduleList;
            GameData.RequestedSchools = RequestedSchools;
            TournamentManager.TournamentTable = TournamentTable;
            // Flags for half-finished actions are cleared rather than saved, so a loaded game
            // never resumes mid-tournament-creation, mid-tutorial-wait or mid-selection.
            TournamentManager.IsCreatingTournament = false;
            GameData.TutorialPhase = TutorialPhase;
            GameData.HelpEventFlags = HelpEventFlags;
            GameData.IsTutorialWaiting = false;
            GameData.IsFromGame = false;
            GameData.IsStartingTournamentGame = false;
            GameData.IsSelectSpecialTrainingMode = false;
            // Both maps are replaced, so days missing from the save end up with no plan in the
            // game at all.
            GameData.TrainingPlans = new Dictionary<int, Dictionary<int, TrainingStrategy>>();
            GameData.TrainingLeaders = new Dictionary<int, Dictionary<int, Person>>();
            // Each day key in TrainingPlans must also exist in TrainingLeaders, because SetDayPlan
            // indexes both with the same day. The two inner maps are created here, just before
            // SetDayPlan writes into them.
            foreach (int day in TrainingPlans.Keys)
            {
                GameData.TrainingPlans[day] = new Dictionary<int, TrainingStrategy>();
                GameData.TrainingLeaders[day] = new Dictionary<int, Person>();
                SetDayPlan(day);
            }
        }

        /// <summary>
        /// セーブデータの曜日dayの練習（練習・リーダー・選手の場所）を今のゲームの同じ曜日に入れる
        /// </summary>
        public void SetDayPlan(int day)
        {
            // Each saved plan kind is turned back into a strategy through
            // GameDictionalies.GetTrainingStrategy. A null kind leaves the place empty.
            foreach (var place in TrainingPlans[day])
            {
                GameData.TrainingPlans[day][place.Key] = place.Value == null ? null : GameDictionalies.GetTrainingStrategy(place.Value.Value);
            }
            foreach (var place in TrainingLeaders[day])
            {
                GameData.TrainingLeaders[day][place.Key] = place.Value == null ? null : GameData.GetPerson(place.Value.Value);
            }
            // Each current player takes its assignment for this day from the saved player with the
            // same Id. If there is no saved player, or that player had no entry for the day, the
            // day is removed. Either way, the current roster matches the save for this day.
            foreach (Player player in GameData.GetMyPlayers())
            {
                Player savedPlayer = Players.Find(p => p.Id == player.Id);
                if (savedPlayer != null && savedPlayer.TrainingDic.ContainsKey(day))
                {
                    player.TrainingDic[day] = savedPlayer.TrainingDic[day];
                }
                else
                {
                    player.TrainingDic.Remove(day);
                }
            }
        }

        /// <summary>
        /// The directory is created first so the write cannot fail on a missing folder. An existing
        /// file for the slot is overwritten.
        /// </summary>
        public void Write(int slot)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(GetPath(slot), JsonConvert.SerializeObject(this, Settings));
        }

        /// <summary>
        /// スロットのセーブデータ（なければnull）
        /// </summary>
        public static SavedGame Read(int slot)
        {
            // Returns null when the slot has never been written. Otherwise the whole file is read
            // and deserialized with the same Settings used by Write.
            if (!File.Exists(GetPath(slot)))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<SavedGame>(File.ReadAllText(GetPath(slot)), Settings);
        }

        /// <summary>
        /// 全インスタンスフィールド（基底クラスまで、"クラス名.フィールド名"）。エンジンの物とデリゲートは除く
        /// </summary>
        private class FieldResolver : DefaultContractResolver
        {
            /// <summary>
            /// Walks from the type up through its bases, stopping before object. DeclaredOnly makes
            /// each level add only its own fields, so a private base field appears exactly once.
            /// Auto-property backing fields are included; delegate fields and UnityEngine.Object
            /// fields are skipped.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var fields = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (!typeof(Delegate).IsAssignableFrom(field.FieldType) && !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
                        {
                            fields.Add(field);
                        }
                    }
                }
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                // A backing field "<Name>k__BackingField" is cut down to "Name" by TrimStart and
                // Split. The declaring class is then prefixed, as in "School.Id", so that
                // same-named fields in a base class and a derived class do not collide.
                property.PropertyName = member.DeclaringType.Name + "." + member.Name.TrimStart('<').Split('>')[0];
                // Both flags are forced on, so private and readonly fields are written out and
                // also set again on load.
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        /// <summary>
        /// Pitcher.SpecialBallList：球種で保存し、GameData.GetAllSpecialBallsの球として読み戻す
        /// </summary>
        private class SpecialBallListConverter : JsonConverter<Dictionary<SpecialBall, int>>
        {
            /// <summary>
            /// Writes only the ball kind and its count, for example {"Curve":2}. The name,
            /// category, rank and rate are not stored.
            /// </summary>
            public override void WriteJson(JsonWriter writer, Dictionary<SpecialBall, int> value, JsonSerializer serializer)
            {
                writer.WriteStartObject();
                foreach (var ball in value)
                {
                    writer.WritePropertyName(ball.Key.SpecialBallEnum.ToString());
                    writer.WriteValue(ball.Value);
                }
                writer.WriteEndObject();
            }

            public override Dictionary<SpecialBall, int> ReadJson(JsonReader reader, Type objectType, Dictionary<SpecialBall, int> existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                var balls = new Dictionary<SpecialBall, int>();
                foreach (JProperty ball in JObject.Load(reader).Properties())
                {
                    // The parsed BallEnum's hash code is its underlying int, which is used as an
                    // index into GetAllSpecialBalls. So Curve (2) maps to element 2, and that list
                    // must follow BallEnum order. The key is the list's own instance; since
                    // SpecialBall does not override Equals, dictionary lookups compare by
                    // reference. An unknown name makes Enum.Parse throw, and a repeated name makes
                    // Add throw.
                    balls.Add(GameData.GetAllSpecialBalls()[Enum.Parse<SpecialBall.BallEnum>(ball.Name).GetHashCode()], (int)ball.Value);
                }
                return balls;
            }
        }
    }
}
