/*
 * Node operation failure whose message always starts with a fixed prefix, with any given detail
 * appended.
 */
using System;

namespace com.lanritro.nirvana.nAdminAPI {
    public class nNodeException : nBaseAdminException {
        public nNodeException() : base("Unknown exception occurred during node operation") { }
        public nNodeException(String message) : base("Unknown exception occurred during node operation: " + message) { }
    }
}
