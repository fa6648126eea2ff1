using System.Net;
using com.lanritro.nirvana.client;

namespace com.lanritro.nirvana.nAdmin
{
    public class nAdminSessionFactory : nSessionFactory
    {
        /// <summary>
        /// Convenience overload that wraps the username in a credential with a null password and no
        /// reconnect handler.
        /// </summary>
        public static nAdminSession createAdmin(nSessionAttributes attr, string username)
        {
            return createAdmin(attr, new NetworkCredential(username, null as string));
        }

        /// <summary>
        /// Create a <see cref="nAdminSession"/> to a Nirvana Realm with the given attributes
        /// </summary>
        /// <param name="attr">The session attributes</param>
        /// <param name="creds">The <see cref="NetworkCredential"/> containing the login and password credentials for authentication</param>
        public static nAdminSession createAdmin(nSessionAttributes attr, NetworkCredential creds = null)
        {
            return createAdmin(attr, null, creds);
        }

        public static nAdminSession createAdmin(nSessionAttributes attr, nReconnectHandler handler, string username)
        {
            return createAdmin(attr, handler, new NetworkCredential(username, null as string));
        }

        /// <summary>
        /// Create a <see cref="nAdminSession"/> to a Nirvana Realm with the given attributes
        /// </summary>
        /// <param name="attr">The session attributes</param>
        /// <param name="handler">The reconnect handler</param>
        /// <param name="creds">The <see cref="NetworkCredential"/> containing the login and password credentials for authentication</param>
        public static nAdminSession createAdmin(nSessionAttributes attr, nReconnectHandler handler, NetworkCredential creds = null)
        {
            // A null attribute set is rejected here, before any session object is built or
            // registered.
            if (attr is null)
            {
                throw new nIllegalArgumentException("Null nSessionAttrib supplied");
            }
            nAdminSession	retMe = new nAdminSession(attr, handler, creds);

            // sessionList is shared across all factory callers, so every addition is made under
            // its lock.
            lock (sessionList)
            {
                sessionList.Add(retMe);
            }
            return retMe;
        }
    }
}
