// Stand-in for the login server COM object TpaPass32.CLoggedUserServerClass (sign-in service).
// No login server runs here: the logged user stays at user level and every ticket is refused.
namespace TpaPass32
{
    public delegate void SendPasswordEventHandler(short nLevel);

    public class CLoggedUserServerClass
    {
        public event SendPasswordEventHandler SendPassword;

        public short CurrentPasswordLevel
        {
            get { return 0; }
        }

        public string GetCurrentUserTicket()
        {
            return string.Empty;
        }

        public bool Login(string ticket)
        {
            return false;
        }

        public bool VerifyUser(string ticket)
        {
            return false;
        }

        public bool VerifyTicketForCurrentUser(string ticket)
        {
            return false;
        }
    }
}
