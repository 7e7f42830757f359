// Namespaces of the game's own code that some files import (using directives) without using a
// type from them. They are declared here so those imports resolve.

namespace Assets.Resources.Objects.Missions.Scripts.MissionInitializeClasses.Trainings
{
}

namespace Assets.Resources.Scripts.SuggestPeaceDescriptions
{
}

namespace Assets.Scripts.GameServers.AutoLoading.Network
{
}

namespace Assets.Scripts.GameServers.GameCenterServer
{
}

namespace Assets.Scripts.GameServers.ServerObjects
{
}

namespace Assets.Scripts.Utils.Tournaments
{
}

namespace Assets.Scripts.WebApi
{
}

namespace Assets.Scripts.World.Players.PilotData.Missions
{
}

namespace Irrelevant.Assets.Scripts.World.Missions
{
}

namespace Irrelevant.Assets.Scripts.GameCenter
{
}

namespace Irrelevant.Assets.Scripts.Helpers
{
}

namespace Plugins.ChaosGameCenter.Web
{
}

namespace Assets.Scripts.NotificationCenter.Data
{
}

namespace Assets.Scripts.NotificationCenter.Message.Twitter
{
}

namespace Assets.Scripts.NotificationCenter.Message.Facebook
{
}

namespace Assets.Scripts.Utils.Facebook
{
}

namespace Irrelevant.Assets.Scripts.Utils.Twitter
{
}

namespace Assets.Scripts.Utils.ObjectManagers.ProjectileManager
{
}

namespace Assets.Scripts.World.Factories
{
}

namespace Assets.Scripts.GameState
{
}

namespace Assets.Scripts.GUI.Dialogs
{
}

namespace Assets.Scripts.GUI.Scripts.GUI.Mobile
{
}

namespace Scripts.Utils
{
}

namespace Assets.Scripts.World.GameModes
{
}

namespace Irrelevant.Assets.Scripts.Skins
{
}

namespace Assets.Resources.Effects.Dirt.Scripts
{
}

namespace Assets.Scripts.GuiMenu.Utils
{
}

namespace Irrelevant.Utils
{
}

namespace Assets.Scripts.PlayerMessageController
{
}

namespace Assets.Scripts.Utils.Note
{
}

namespace Assets.Scripts.Utils.Notifications
{
}

namespace Assets.Scripts.Utils.Encripted
{
}

namespace Irrelevant.Assets.Scripts.Mathematic
{
}

namespace Irrelevant.Assets.Scripts.Utils.Extensions
{
}

namespace Assets.Scripts.Utils.StoreKit.Promocode
{
}

namespace Assets.Scripts.World.Logic.RealisticMovement
{
}

namespace Assets.Scripts.World.Players.PilotData.Rank
{
}
