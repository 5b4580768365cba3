// Stand-in for the libraries that the code names only in `using` lines (analytics, coroutine, big-number and Unity Services packages): empty namespaces.
namespace GameAnalyticsSDK { internal static class Placeholder { } }
namespace MEC { internal static class Placeholder { } }
namespace BreakInfinity { internal static class Placeholder { } }
namespace Unity.Services.Core { internal static class Placeholder { } }
namespace Unity.Services.Authentication { internal static class Placeholder { } }
namespace Unity.Services.CloudSave { internal static class Placeholder { } }
namespace Unity.Services.CloudSave.Models { internal static class Placeholder { } }
namespace Unity.Services.CloudSave.Models.Data.Player { internal static class Placeholder { } }
namespace UnityEngine.Audio { internal static class Placeholder { } }
namespace UnityEngine.Events { internal static class Placeholder { } }
namespace UnityEngine.PlayerLoop { internal static class Placeholder { } }
