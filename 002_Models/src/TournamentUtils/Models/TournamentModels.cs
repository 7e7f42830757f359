/*
 * Data-contract models for tournaments, their games, players, per-player results, maps, entry
 * requirements and game videos. Integer id fields are the serialized form; matching enum
 * properties convert them through Parser.To and are not data members. Game results also have a
 * compact text form. ToString joins each result's fields with U+2003, and SerializeResults joins
 * results with U+2002. DeserializeResults and ParseAndSetValues split that text back in the same
 * field order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityUtils;

namespace TournamentUtils.Models {
    [DataContract]
    public class Tournament : JsonBase {
        public Tournament() : base() {
            // Both times start at the same construction moment in UTC; Games and Players stay null
            // until assigned.
            this.StartTime = this.RegistrationTillTime = DateTime.UtcNow;
        }
        [DataMember]
        public String Description { get; set; }
        [DataMember]
        public String DescriptionCh { get; set; }
        [DataMember]
        public List<TournamentGame> Games { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public String NameChina { get; set; }
        [DataMember]
        public int NextRoundLevel { get; set; }
        [DataMember]
        public int MaxPlayers { get; set; }
        [DataMember]
        public List<TournamentPlayer> Players { get; set; }
        /// <summary>
        /// Computed from RegionId and not serialized; a null Region? is passed as the default
        /// argument, matching the nullable RegionId.
        /// </summary>
        public Region? Region { get { return Parser.To<Region?>(this.RegionId, new Region?()); } }
        [DataMember]
        public int? RegionId { get; set; }
        [DataMember]
        public DateTime RegistrationTillTime { get; set; }
        public Reglament Reglament { get { return Parser.To<Reglament>(this.ReglamentId, TournamentUtils.Models.Reglament.Default); } }
        [DataMember]
        public int ReglamentId { get; set; }
        [DataMember]
        public int RegisteredPlayersCount { get; set; }
        [DataMember]
        public TournamentRequirements Requirements { get; set; }
        [DataMember]
        public DateTime StartTime { get; set; }
        /// <summary>
        /// default(TournamentStatus) is 0, which no member names, since Created starts at 1.
        /// </summary>
        public TournamentStatus Status { get { return Parser.To<TournamentStatus>(this.StatusId, default(TournamentStatus)); } }
        [DataMember]
        public int StatusId { get; set; }
    }
    [DataContract]
    public class TournamentGame : JsonBase {
        public TournamentGame()
            : base() {
            this.StartTime = DateTime.UtcNow;
        }

        [DataMember]
        public int Duration { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public List<TournamentPlayer> Players { get; set; }
        [DataMember]
        public List<TournamentGameResult> Results { get; set; }
        [DataMember]
        public int RoundLevel { get; set; }
        [DataMember]
        public String RoomName { get; set; }
        [DataMember]
        public DateTime StartTime { get; set; }
        public TournamentGameStatus Status { get { return Parser.To<TournamentGameStatus>(this.StatusId, default(TournamentGameStatus)); } }
        [DataMember]
        public int StatusId { get; set; }
        [DataMember]
        public int TournamentId { get; set; }

        /// <summary>
        /// Not a data member, so data-contract serialization leaves it out.
        /// </summary>
        public Boolean Complete { get; set; }

        /// <summary>
        /// Splits on U+2002 into one TournamentGameResult per piece. Null or empty input leaves the
        /// current Results untouched; otherwise Results is replaced, not appended to.
        /// </summary>
        public void DeserializeResults(String results) {
            if(!String.IsNullOrEmpty(results)) {
                Results = new List<TournamentGameResult>();
                var resultArray = results.Split('\u2002');
                foreach(var result in resultArray) {
                    Results.Add(new TournamentGameResult(result));
                }
            }
        }

        public String SerializeResults() {
            var sb = new System.Text.StringBuilder();
            if(this.Results != null) {
                bool firstTime = true;
                foreach(var result in this.Results) {
                    // The separator goes before every result except the first, so two results give
                    // A, U+2002, B with nothing trailing; a null Results yields an empty string.
                    sb.AppendFormat("{0}{1}", firstTime ? String.Empty : Convert.ToString('\u2002', System.Globalization.CultureInfo.InvariantCulture), result);
                    firstTime = false;
                }
            }
            return sb.ToString();
        }
    }

    [DataContract]
    public class TournamentGameResult : JsonBase {
        public TournamentGameResult()
            : base() {
        }
        public TournamentGameResult(String results)
            : this() {
            this.ParseAndSetValues(results);
        }

        [DataMember]
        public int Crashes { get; set; }
        [DataMember]
        public int Deaths { get; set; }
        [DataMember]
        public int Frags { get; set; }
        [DataMember]
        public int GameId { get; set; }
        [DataMember]
        public int Place { get; set; }
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public double Rating { get; set; }

        /// <summary>
        /// PlayerId, TournamentId and OwnerUserId are neither data members nor part of the text
        /// form, so serialization and parsing never fill them.
        /// </summary>
        public int PlayerId { get; set; }
        public int TournamentId { get; set; }


        // Сколько очков начисляется за занятое место
        public int Point {
            // Points need Rating above -2. Places 1 to 6 then earn 12, 10, 8, 6, 4 and 2, and any
            // other place earns 0. Example: Place 3 with Rating 0 gives 8, while Place 1 with
            // Rating -2 gives 0.
            get {
                int result = 0;
                if(this.Rating > -2) {
                    switch(this.Place) {
                        case 1:
                            result = 12; break;
                        case 2:
                            result = 10; break;
                        case 3:
                            result = 8; break;
                        case 4:
                            result = 6; break;
                        case 5:
                            result = 4; break;
                        case 6:
                            result = 2; break;
                    }
                }
                return result;
            }
        }
        public int OwnerUserId { get; set; }
        public override string ToString() {
            // Writes GameId, UserId, Crashes, Deaths, Frags, Place and Rating, each followed by
            // U+2003, including the last. Invariant culture keeps a dot decimal in Rating.
            // Example: GameId 5, UserId 7, Place 2, Rating 1.5 and zeros elsewhere give 5, 7, 0,
            // 0, 0, 2, 1.5, each followed by U+2003.
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}", 
                '\u2003',
                this.GameId,
                this.UserId,
                this.Crashes,
                this.Deaths,
                this.Frags,
                this.Place,
                this.Rating
            );
        }

        /// <summary>
        /// Splitting ToString output yields eight pieces, the last one empty from the trailing
        /// separator, so the check needs only seven. Shorter input leaves every field at 0. Fields
        /// are read by position in the order ToString writes them.
        /// </summary>
        private void ParseAndSetValues(String results) {
            if(!String.IsNullOrEmpty(results)) {
                var array = results.Split('\u2003');
                if(array.Length >= 7) {
                    this.GameId = Parser.To<int>(array[0], 0);
                    this.UserId = Parser.To<int>(array[1], 0);
                    this.Crashes = Parser.To<int>(array[2], 0);
                    this.Deaths = Parser.To<int>(array[3], 0);
                    this.Frags = Parser.To<int>(array[4], 0);
                    this.Place = Parser.To<int>(array[5], 0);
                    this.Rating = Parser.To<double>(array[6], 0);
                }
            }
        }
    }

    [DataContract]
    public class TournamentGameVideo : JsonBase {
        /// <summary>
        /// Raw video bytes for the game identified by GameId.
        /// </summary>
        [DataMember]
        public byte[] FileContent { get; set;}
        [DataMember]
        public int GameId { get; set; }
    }

    [DataContract]
    public class TournamentMap : JsonBase {
        [DataMember]
        public int? Frequency { get; set; }
        /// <summary>
        /// default(Map) is 0 and matches no named map, since GreatIndustry starts at 1.
        /// </summary>
        public Map Map { get { return Parser.To<Map>(this.MapId, default(Map)); } }
        [DataMember]
        public int MapId { get; set; }
    }

    [DataContract]
    public class TournamentPlayer : JsonBase {
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public String PilotName { get; set; }
    }

    [DataContract]
    public class TournamentRequirements : JsonBase { 
        [DataMember]
        public int? HelicopterModelType { get; set; }
        [DataMember]
        public bool? IsHelicopterTestDrive { get; set; }
        [DataMember]
        public int? MaxExperience { get; set; }
        [DataMember]
        public int? MaxFlightTime { get; set; }
        [DataMember]
        public int? MinExperience { get; set; }
        [DataMember]
        public int? MinFlightTime { get; set; }
        [DataMember]
        public decimal? Price { get; set; }
        [DataMember]
        public int TournamentId { get; set; }
    }
}
