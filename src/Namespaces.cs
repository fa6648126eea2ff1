// Namespaces that given files name in a using line but take no type from; each needs one type to exist.
namespace com.lanritro.foundation.fConstants { internal static class fNamespace { } }
namespace com.lanritro.foundation.fExceptions { internal static class fNamespace { } }
namespace com.lanritro.foundation.comms.pdu { internal static class fNamespace { } }
namespace com.lanritro.nirvana.security { internal static class nNamespace { } }
namespace com.lanritro.nirvana.nirvanaLogger { internal static class nNamespace { } }
namespace com.lanritro.nirvana.nAdmin.connectionDiscovery { internal static class nNamespace { } }
namespace com.lanritro.nirvana.nAdminAPI.utils { internal static class nNamespace { } }
