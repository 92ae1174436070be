// Stand-ins for libraries that the game's files only name in `using` lines.
namespace SimpleJSON { }
namespace CoreUtils.Collections { }
namespace WebStructManager { }
namespace Spine.Unity { }
