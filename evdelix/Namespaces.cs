// Namespaces the ported sources import but that hold nothing on this platform.
// An empty namespace can only satisfy a using directive inside the same assembly.
namespace evdelix.velrono.VelronoXML { }
namespace evdelix.OpenSource { }
namespace evdelix.J2MECollections { }
namespace evdelix.Support { }
namespace evdelix.jungle { }
namespace evdelix.java.lang { }
namespace evdelix.javax.microedition.lcdui.game { }
namespace J2XNA { }
namespace J2ME { }
namespace java.util { }
