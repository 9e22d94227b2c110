// STAND-IN: framework namespaces that the module's using lines name and takes nothing from.
// Compiled into the module itself, since an empty namespace does not cross an assembly.
namespace Welririx.Core.Business { }
namespace Welririx.Core.ServerApplication { }
namespace Welririx.Core.Utilities.Logging { }
namespace Welririx.UI.Web.UI { }
namespace Welririx.UI.Web.Foundation.Transact.Applet { }
