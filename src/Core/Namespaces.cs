// Namespaces that the project's files import but that hold no types. Each is declared here so
// that the using lines compile.
namespace Core.App { }
namespace Core.Dev { }
namespace Core.FSM { }
namespace Core.Serial { }
namespace Core.Server.Net { }
namespace net { }
namespace Network { }
namespace TelriFen.DefEnums { }
namespace TelriFen.Client.Components { }
namespace TelriFen.Utility { }
namespace TelriFen.Help { }
namespace TelriFen.Buildings { }
namespace TelriFen.Utilities { }
