/*
 * Enumerations with explicit numbering, so the models' integer ids can be read as named values;
 * GamePlayersState sits outside the namespace.
 */
namespace TournamentUtils.Models {
    public enum Map {
        GreatIndustry = 1,
        MexicanGulf,
        AirField,
        Hoover,
        HongKong,
        LaunchPad,
        LaunchPadNight,
        IceCanyon,
        GrandCanyon,
        /// <summary>
        /// Values 10 and 11 are skipped: GrandCanyon is 9 and Islands is 12.
        /// </summary>
        Islands = 12
    }

    public enum Region {
        American = 1,
        Europe,
        Sandbox,
        /// <summary>
        /// Value 4 is unused: Sandbox is 3 and Standalone jumps to 5.
        /// </summary>
        Standalone = 5,
        Asia,
        Japan
    }

    public enum Reglament {
        Default = 1
    }

    [System.Runtime.Serialization.DataContract]
    public enum TournamentGameStatus {
        Created = 1,
        Started,
        Finished
    }

    [System.Runtime.Serialization.DataContract]
    public enum TournamentStatus {
        Created = 1,
        Active,
        Finished,
        CancelledNotEnoughPlayers
    }
}

public enum GamePlayersState {
    None = 0,
    Master,
    InGame,
    WaitingResponse,
    ConnectionError,
    NoEnougthPlaces,
    ReturnToGame
}
