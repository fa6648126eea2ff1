/*
 * Plain settings holder for a user, a host, a forwarded value and a send-redirect flag. The
 * four-argument constructor fills every field, while the default one leaves the strings null and
 * the flag false so the setters can fill them. All accessors are virtual, so subclasses may
 * override them.
 */
namespace com.lanritro.nirvana.nAdmin
{
    public class nForwardUserConfig
    {
        private string myUser;
        private string myHost;
        private string myForwarded;
        private bool sendRedirect;

        public nForwardUserConfig()
        {
        }

        /// <summary>
        /// forward is stored as the forwarded value and redirect as the send-redirect flag.
        /// </summary>
        public nForwardUserConfig(string user, string host, string forward, bool redirect)
        {
            myUser = user;
            myHost = host;
            myForwarded = forward;
            sendRedirect = redirect;
        }

        public virtual string getUser()
        {
            return myUser;
        }

        public virtual void setUser(string myUser)
        {
            this.myUser = myUser;
        }

        public virtual string getHost()
        {
            return myHost;
        }

        public virtual void setHost(string myHost)
        {
            this.myHost = myHost;
        }

        public virtual string getForwarded()
        {
            return myForwarded;
        }

        public virtual void setForwarded(string myForwarded)
        {
            this.myForwarded = myForwarded;
        }

        public virtual bool isSendRedirect()
        {
            return sendRedirect;
        }

        public virtual void setSendRedirect(bool sendRedirect)
        {
            this.sendRedirect = sendRedirect;
        }
    }
}
