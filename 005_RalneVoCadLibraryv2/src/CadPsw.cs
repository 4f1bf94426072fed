/*
 * Creates the login-server client and subscribes to its SendPassword event. It records whether the
 * client type exposes a Login method, found by reflection. If any step throws, both fields are
 * reset, so no client is held and login is off.
 */
using System;

using TpaPass32;

namespace RalneVo.CadLibrary.v2
{
    public sealed partial class CadPsw
    {
        /// <summary>
        /// Constructor: connects to the login server
        /// </summary>
        public CadPsw()
        {
            try
            {
                m_password = new CLoggedUserServerClass();
                m_password.SendPassword += new SendPasswordEventHandler(m_password_SendPassword);
                m_bCanLogin = m_password.GetType().GetMethod("Login") != null;
            }
            catch
            {
                m_password = null;
                m_bCanLogin = false;
            }
        }
    }
}
