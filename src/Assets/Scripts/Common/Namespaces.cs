// The game's own namespaces that its files name only in 'using' lines
namespace ST.UI { }
namespace ST.UI.ButtonBadge { }
namespace ST.Util { }
namespace DataTableInfo { }
namespace DataTableEnum { }
namespace Packet { }
namespace Tutorial { }
namespace JJSmath { }
