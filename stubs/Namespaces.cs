// Stand-in for namespaces that the game only imports (LitJson, I2 Localization, Esprit, AudioManager,
// Simple Android Notifications, Unity's SocialPlatforms and SceneManagement). Empty namespaces do not
// cross an assembly, so src/Game.csproj compiles this file with the game.
namespace LitJson
{
}

namespace I2.Loc
{
}

namespace Esprit
{
}

namespace AudioManager
{
}

namespace Assets.SimpleAndroidNotifications
{
}

namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.SocialPlatforms.GameCenter { }
namespace UnityEngine.SocialPlatforms.Impl { }
namespace UnityEngine.SceneManagement { }
